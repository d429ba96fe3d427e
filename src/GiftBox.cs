using UnityEngine;
using Holoville.HOTween;
using PayBuild;

/// <summary>
/// The menu scene's gift popup, as GameGiftBox is the play scene's: coins or jewels for money, or
/// the new player's gift. It shows the gift's title, icon, count and text, and credits the gift
/// when the purchase reports success.
/// </summary>
public class GiftBox : UIBoxBase
{
    public static GiftBox Instance;

    public tk2dSprite titleSprite;
    public tk2dSprite iconSprite;
    public tk2dTextMesh countText;
    public EasyFontTextMesh DescText;
    private int giftId;
    private bool isNewPlayerGift;

    private EventLayer preEventLayer;
    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);

    /// <summary>
    /// Keeps the instance for the boxes that open it, and starts hidden.
    /// </summary>
    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The new player's gift is gift 8; otherwise coins are gift 1 and jewels gift 2.
    /// </summary>
    public void Show(PlayerData.ItemType itemType, bool isNewPlayerGift)
    {
        this.isNewPlayerGift = isNewPlayerGift;
        if (isNewPlayerGift)
        {
            giftId = 8;
        }
        else if (itemType == PlayerData.ItemType.Coin)
        {
            giftId = 1;
        }
        else if (itemType == PlayerData.ItemType.Jewel)
        {
            giftId = 2;
        }

        titleSprite.SetSprite(GiftData.Instance.GetTitleName(giftId));
        iconSprite.SetSprite(GiftData.Instance.GetIconName(giftId));
        countText.text = GiftData.Instance.GetCount(giftId).ToString();
        DescText.text = GiftData.Instance.GetDesc(giftId);

        UIController.Instance.Show(UIBoxType.GiftBox);
    }

    /// <summary>
    /// Opens over the box shown, which is the box shown again when this one closes.
    /// </summary>
    public override void Show()
    {
        preBoxType = UIController.Instance.curBoxType;
        preEventLayer = EventLayerController.Instance.CurEventLayer;
        transform.localPosition = hidePos;
        gameObject.SetActive(true);

        BlackBGControl.Instance.ShowBlackBG(60, playTime, 0.5f, EventLayer.SecondDialog);
        EventLayerController.Instance.SetEventLayer(EventLayer.SecondDialog);

        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            transform.localScale = Vector3.zero;
            transform.localPosition = Vector3.zero;
            HOTween.To(transform, playTime, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBounce));
        }
    }

    public override void Hide()
    {
        playTime = 0.3f;
        UIController.Instance.Hide(UIBoxType.GiftBox);
        UIController.Instance.curBoxType = preBoxType;

        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", -hidePos)
            .Ease(EaseType.EaseInOutBounce)
            .OnComplete(HideCall));

        BlackBGControl.Instance.HideBlackBG(playTime);
        EventLayerController.Instance.SetEventLayer(preEventLayer);
    }

    void HideCall()
    {
        gameObject.SetActive(false);
    }

    void GetOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        // The new player's gift is credited by the hero box, where its button is.
        if (isNewPlayerGift)
        {
            PayBuildPayManage.Instance.Pay(GiftData.Instance.GetPayId(giftId), ModelBox.Instance.BuyNewPlayerGiftCallBack);
        }
        else
        {
            PayBuildPayManage.Instance.Pay(GiftData.Instance.GetPayId(giftId), GetGiftPayCallBack);
        }
        Hide();
    }

    void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    private void GetGiftPayCallBack(string result)
    {
        // Any result other than "Success" credits nothing.
        if (result.CompareTo("Success") != 0)
        {
            return;
        }

        if (giftId == 1)
        {
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, GiftData.Instance.GetCount(giftId));
        }
        else if (giftId == 2)
        {
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, GiftData.Instance.GetCount(giftId));
        }
    }
}
