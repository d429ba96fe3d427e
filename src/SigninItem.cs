/*
 * Fills one day's cell in the sign-in reward grid from SigninRewardData, using only the first
 * reward of that day, and shows or hides the claimed marker. SigninedEffect only reveals and
 * animates that marker, so Init must run first to set the icon and text.
 */
using UnityEngine;
using Holoville.HOTween;

public class SigninItem : MonoBehaviour
{
    public tk2dSprite iconSprite;
    public tk2dSprite dateSprite;
    public tk2dTextMesh numText;

    public Transform isSigninTran;

    public void Init(int date, bool isSignin)
    {
        // Only days below 8 are filled; for any other day Init changes nothing and the cell keeps
        // its earlier sprites and text.
        if (date < 8)
        {
            iconSprite.SetSprite(SigninRewardData.Instance.GetIconName(date)[0]);
            dateSprite.gameObject.SetActive(true);
            dateSprite.SetSprite("day" + date);

            // The stored reward type is 1-based, so a stored 1 maps to the enum member with value
            // 0.
            PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType(date)[0] - 1);
            if (type == PlayerData.ItemType.Coin)
            {
                iconSprite.scale = Vector3.one;
                // Coin rewards show the bare count, while every other type gets an "X" prefix
                // below.
                numText.text = SigninRewardData.Instance.GetSigninRewardCount(date)[0].ToString();
            }
            else
            {
                if (type == PlayerData.ItemType.Magnet)
                {
                    iconSprite.scale = Vector3.one;
                }
                else if (type == PlayerData.ItemType.Aircraft)
                {
                    iconSprite.scale = Vector3.one;
                }
                else if (type == PlayerData.ItemType.MultipleCoin)
                {
                    iconSprite.scale = Vector3.one;
                }
                else
                {
                    iconSprite.scale = Vector3.one;
                }
                numText.text = "X" + SigninRewardData.Instance.GetSigninRewardCount(date)[0].ToString();
            }

            if (isSignin)
            {
                isSigninTran.gameObject.SetActive(true);
            }
            else
            {
                isSigninTran.gameObject.SetActive(false);
            }
        }
    }

    public void SigninedEffect()
    {
        isSigninTran.gameObject.SetActive(true);
        // From starts the marker at twice its current scale and eases back to it over 0.2 seconds.
        HOTween.From(isSigninTran, 0.2f, new TweenParms().Prop("localScale", Vector3.one * 2f).Ease(EaseType.EaseInBack));
    }
}
