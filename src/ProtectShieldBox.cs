/*
 * Offers shields for pay during a run. Show pauses the game, sends the back key and input to this
 * box, fills the text from the gift row and dims the screen. A paid purchase adds the gift's
 * shields to the player's stock, updates the HUD count and closes the box. Hide hands the back key
 * back to the game and resumes the run. Instance is set only by Init.
 */
using UnityEngine;
using PayBuild;

/// <summary>
/// The in-run shield offer (GiftData's shield gift), opened by the shield gift item. The run
/// waits while it is open; a paid offer adds the shields to the player's.
/// </summary>
public class ProtectShieldBox : MonoBehaviour
{
    public static ProtectShieldBox Instance;

    public EasyFontTextMesh DescText;

    /// <summary>
    /// One GiftData row gives the description, the pay id and the shield count.
    /// </summary>
    private int giftId = 3;
    private float playTime = 0.4f;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        GameData.Instance.IsPause = true;
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ProtectShieldBox;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Game;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
        DescText.text = GiftData.Instance.GetDesc(giftId);
        gameObject.SetActive(true);
        BlackBGGameScene.Instance.ShowBlackBG(40, playTime, 0.5f, EventLayer.UI);
    }

    /// <summary>
    /// The run goes on at once.
    /// </summary>
    public void Hide()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.ProtectShieldBox;
        BlackBGGameScene.Instance.HideBlackBG(playTime);
        gameObject.SetActive(false);
        GameResumeBox.Instance.ResumeGame();
    }

    void BuyOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        PayBuildPayManage.Instance.Pay(GiftData.Instance.GetPayId(giftId), BuyCallBack);
    }

    void BuyCallBack(string result)
    {
        // Any result but "Success" leaves the box open and the stock unchanged.
        if (result.CompareTo("Success") != 0)
        {
            Debug.Log("Buy Protect Shield Fail");
            return;
        }
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.ProtectShield, GiftData.Instance.GetCount(giftId));
        // PlayerData raises events only for coins and jewels, so the shield count on the HUD is
        // set by hand.
        PlayerUI.Instance.ShieldItemData.SetNumberText(PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield));
        Hide();
    }

    void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        // Closing and a paid purchase both end in Hide, so the run resumes either way.
        Hide();
    }
}
