/*
 * Popup that offers a paid coin or jewel gift. Show(itemType, isUseProps) maps the item type to a
 * gift id and fills the title, icon, count and description from GiftData. It then calls the
 * parameterless Show, which saves the current back-key type, animates the box in and raises the
 * event layer. GetOnClick starts a payment, and its callback grants the reward only on "Success".
 * Hide restores the saved back-key type and the previous event layer, tweens the box away and
 * deactivates it when the tween completes.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using PayBuild;

public class GameGiftBox : MonoBehaviour {
    public static GameGiftBox Instance;

    public tk2dSprite titleSprite;
    public tk2dSprite iconSprite;
    public tk2dTextMesh countText;
    public EasyFontTextMesh DescText;
    private int giftId;
    private bool IsUseProps;

    /// <summary>
    /// Saved in Show and written back in Hide, so each Show must be paired with one Hide.
    /// </summary>
    private GameBackClickManage.ShowType preShowType;
    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);

    public void Show() {
        // Low quality slides the box down from y=1000 to the center. High quality moves it
        // straight to the center and scales it up from zero instead.
        transform.localPosition = hidePos;
        gameObject.SetActive(true);

        preShowType = GameBackClickManage.Instance.CurShowType;
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.GameGiftBox;

        if (QualitySetting.IsHighQuality) {
            playTime = 0.5f;
            transform.localScale = Vector3.zero;
            transform.localPosition = Vector3.zero;
            HOTween.To(transform, playTime, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
        } else {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBounce));
        }

        BlackBGGameScene.Instance.ShowBlackBG(60, playTime, 0.5f, EventLayer.ThirdDialog);
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ForthDialog);
    }

    public void Hide() {
        playTime = 0.3f;

        GameBackClickManage.Instance.CurShowType = preShowType;

        // The box tweens to -hidePos, (0,-1000,0), so it leaves downward. HideCall deactivates it
        // only once the tween ends.
        HOTween.To(transform, playTime,
            new TweenParms().Prop("localPosition", -hidePos)
            .Ease(EaseType.EaseInOutBounce)
            .OnComplete(HideCall));

        BlackBGGameScene.Instance.HideBlackBG(playTime);

        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.Instance.GetPreEventLayer());
    }

    public void BackOnClick() {
        if (IsUseProps) {
            // When the box was opened for a props purchase, closing it also unpauses the game.
            GameData.Instance.IsPause = false;
        }
        Hide();
    }

    public void Init() {
        GameGiftBox.Instance = this;
    }

    void HideCall() {
        gameObject.SetActive(false);
    }
    
    public void Show(PlayerData.ItemType itemType,bool isUseProps = false)
    {
         // Only Coin and Jewel set giftId. Any other type keeps the previous giftId, which starts
         // at 0.
         if (itemType == PlayerData.ItemType.Coin)
        {
            giftId = 1;
        }
        else if (itemType == PlayerData.ItemType.Jewel)
        {
            giftId = 2;
        }

        IsUseProps = isUseProps;
        titleSprite.SetSprite(GiftData.Instance.GetTitleName(giftId));
        iconSprite.SetSprite(GiftData.Instance.GetIconName(giftId));
        countText.text = GiftData.Instance.GetCount(giftId).ToString();
        DescText.text = GiftData.Instance.GetDesc(giftId);


        Show();
    }
    void GetOnClick() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        GetGiftPayCode();
        Hide();

    }

    void CloseOnClick() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        if (IsUseProps)
        {
            GameData.Instance.IsPause = false;
        }
        Hide();
    }

   
   private void GetGiftPayCode()
    {
        // The payment finishes through GetGiftPayCallBack, which receives a result string.
        PayBuildPayManage. Instance.Pay(GiftData.Instance.GetPayId(giftId), GetGiftPayCallBack);
    }

   private void GetGiftPayCallBack(string result)
   {
      
      
        // Any result other than exactly "Success" grants nothing.
        if (result.CompareTo("Success") != 0)
        {
            return;
        }
        
        // Ids 1 and 8 grant coins and id 2 grants jewels. Under integer division, ids 1000 to 5999
        // give 1 to 5 and upgrade to full level; 6000 gives 6 and falls through. Every other id
        // unlocks model giftId + 1.
        if (giftId == 1 || giftId == 8)
        {
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, GiftData.Instance.GetCount(giftId));
        }
        else if (giftId == 2)
        {
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, GiftData.Instance.GetCount(giftId));
        }
        else if (giftId / 1000 >= 1 && giftId / 1000 <= 5)
        {
            UpgradePart.Instance.UpgradeToFullLevel();
        }
        else
        {
            PlayerData.Instance.UpdateModelState(giftId + 1);
        }
        // For a props purchase, the success is also passed on to PlayerUI.
        if (IsUseProps)
        {
            PlayerUI.Instance.BuyPropsCallBack("Success");
        }
    }
}
