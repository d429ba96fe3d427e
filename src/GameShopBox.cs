/*
 * Builds and animates a shop dialog with six items. Init loads the GameShopItem prefab from
 * Resources, instantiates six copies named Item1 to Item6 under ItemContainerTran and configures
 * each from ShopData by its 1-based index. Show moves input to ForthDialog, dims the background
 * and slides the panel in from hidePos. Hide slides it toward -hidePos, and HideCall then
 * deactivates it and returns input to ThirdDialog.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameShopBox : MonoBehaviour
{
    public static GameShopBox Instance = null;

    public Transform ItemContainerTran;

    private Object ShopItemObj;
    private Transform ShopItemTran;
    private ShopItem ShopItemScript;

    private int itemIndex;

    private Vector3 hidePos = new Vector3(0,800,0);

    private float playTime = 0.4f;

    public EasyFontTextMesh HintText;

    [HideInInspector]
    public UIBoxType BackType;

    public void Init()
    {
        Instance = this;

        // The prefab is loaded only once, but each Init call instantiates another six items.
        if (ShopItemObj == null)
        {
            ShopItemObj = Resources.Load("UIScene/GameShopItem");
        }

        for (int i = 1; i <= 6; i++)
        {
            ShopItemTran = (Instantiate(ShopItemObj) as GameObject).transform;
            ShopItemTran.parent = ItemContainerTran;
            ShopItemTran.name = "Item" + i;
            // Two rows of three, 120 units apart. Items 1 to 3 sit at x = -120, 0 and 120 on y 68,
            // and items 4 to 6 at the same x values on y -153; for example, i = 4 gives 120 * (4 -
            // 5) = -120.
            if (i < 4)
            {
                ShopItemTran.localPosition = new Vector3(120 * (i - 2), 68, 0);
            }
            else
            {
                ShopItemTran.localPosition = new Vector3(120 * (i - 3 - 2), -153, 0);
            }
            ShopItemScript = ShopItemTran.GetComponent<ShopItem>();
            ShopItemScript.SetBuyType(ShopData.Instance.GetBuyType(i));
            ShopItemScript.SetGiftType(ShopData.Instance.GetGiftType(i));
            ShopItemScript.SetNumberText(ShopData.Instance.GetBuyCount(i), ShopData.Instance.GetGiftCount(i), ShopData.Instance.GetBuyIconName(i),
                                         ShopData.Instance.GetGiftIconName(i));
            ShopItemScript.SetDiscountText(ShopData.Instance.GetDiscountText(i));
            ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
            ShopItemScript.SetIconSprite(ShopData.Instance.GetIconSpriteName(i));
            ShopItemScript.SetPayCodeIndex(ShopData.Instance.GetPayCodeIndex(i));
            ShopItemScript.SetNameText(ShopData.Instance.GetName(i));
        }
        BackType = UIBoxType.ShopBox;
        HintText.text = PayTipsData.Instance.GetContent(4);
    }

    public void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    /// <summary>
    /// The back key goes to ModelBox. The dim fades over the playTime left by EnterAnim, before
    /// QuitAnim resets it to 0.3 s.
    /// </summary>
    public void Hide()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ModelBox;
        BlackBGGameScene.Instance.HideBlackBG(playTime);

        QuitAnim();
    }

    public void BackOnClick()
    {
        Hide();
    }

    public void Show()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ShopBox;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ForthDialog);
        gameObject.SetActive(true);
        BlackBGGameScene.Instance.ShowBlackBG(80, playTime, 0.5f,EventLayer.ThirdDialog);

        EnterAnim();
    }

    /// <summary>
    /// Records where the shop was opened from. Any value other than ShopBox is also given to
    /// UIController's shopBox as its preBoxType.
    /// </summary>
    public void SetBackType(UIBoxType backType)
    {
        BackType = backType;
        if (backType != UIBoxType.ShopBox)
        {
            UIController.Instance.shopBox.preBoxType = backType;
        }
    }

    /// <summary>
    /// Starts at local hidePos and tweens the world position to zero. High quality uses a 0.5 s
    /// elastic ease and low quality a 0.3 s EaseInOutBack; playTime keeps the chosen duration for
    /// Hide.
    /// </summary>
    private void EnterAnim()
    {
        transform.localPosition = hidePos;
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            HOTween.To(transform, playTime, new TweenParms().Prop("position", Vector3.zero).Ease(EaseType.EaseOutElastic, 0.001f));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("position", Vector3.zero).Ease(EaseType.EaseInOutBack));
        }
    }

    private void HideCall()
    {
        gameObject.SetActive(false);
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ThirdDialog);
    }

    private void QuitAnim()
    {
        playTime = 0.3f;
        // Moves toward world position (0,-800,0) over 0.3 s. HideCall runs only when this tween
        // ends.
        HOTween.To(transform, playTime, new TweenParms().Prop("position", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
    }
}
