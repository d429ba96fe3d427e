/*
 * Builds and animates the shop popup. Init makes six product tiles from a Resources prefab in a
 * three-by-two grid and fills each tile from ShopData by its 1-based slot number. Show activates
 * the box, dims the background and tweens the panel in from above. Hide either reopens the box
 * recorded in BackType or removes the dim. It then resets BackType to ShopBox and tweens the panel
 * out. The panel is deactivated only when that tween completes. Awake sets the static Instance so
 * other code can reach the box, and callers use SetBackType to say where closing should return.
 */
using UnityEngine;
using System;

public class ShopManage : UIBoxBase
{

	/// <summary>
	/// Hide reads BackType through this reference, so the code assumes only one ShopManage exists.
	/// </summary>
	public static ShopManage Instance;

	public Transform             ItemContainerTran;

	public EasyFontTextMesh      HintText;

	[HideInInspector]
	public UIBoxType BackType;

	/// <summary>
	/// Start point for the enter tween. The exit tween goes to its negation (0, -1000, 0), so the
	/// panel drops in from above and leaves downward.
	/// </summary>
	private Vector3                hidePos = new Vector3(0, 1000f, 0);

	private UnityEngine.Object     ShopItemObj;
	private Transform              ShopItemTran;
	private ShopItem               ShopItemScript;

	private int                      itemIndex;

	private float                   playTime = 0.4f;

	/// <summary>
	/// The prefab is loaded once and cached, but the six tiles are created on every call. Each call
	/// to Init adds another six children under ItemContainerTran.
	/// </summary>
	public override void Init()
	{
		if(ShopItemObj == null)
		{
			ShopItemObj = Resources.Load("UIScene/ShopItem");
		}
        
		for (int i = 1; i <= 6; ++i)
		{
			ShopItemTran = ((GameObject)Instantiate(ShopItemObj)).transform;
			ShopItemTran.parent = ItemContainerTran;
            ShopItemTran.name = "Item" + i;

            // Slots 1-3 form the top row at y 68 and slots 4-6 the bottom row at y -153. x is
            // (i-2)*120 on top and (i-5)*120 below, which gives -120, 0 and 120 in each row. For
            // example, slot 6 lands at x 120.
            if (i < 4)
            {
                ShopItemTran.localPosition = new Vector3((i - 2) * 120, 68, 0);
            }
            else
            {
                ShopItemTran.localPosition = new Vector3((i - 5) * 120, -153, 0);
            }

            ShopItemScript = ShopItemTran.GetComponent<ShopItem>();
            // Every ShopData getter is keyed by the same 1-based slot number that appears in the
            // tile name.
            ShopItemScript.SetBuyType(ShopData.Instance.GetBuyType(i));
            ShopItemScript.SetGiftType(ShopData.Instance.GetGiftType(i));

            ShopItemScript.SetNumberText(ShopData.Instance.GetBuyCount(i), ShopData.Instance.GetGiftCount(i), ShopData.Instance.GetBuyIconName(i), ShopData.Instance.GetGiftIconName(i));
            ShopItemScript.SetDiscountText(ShopData.Instance.GetDiscountText(i));
            ShopItemScript.SetBuyButtonText(ShopData.Instance.GetCost(i));
            ShopItemScript.SetIconSprite(ShopData.Instance.GetIconSpriteName(i));
            ShopItemScript.SetPayCodeIndex(ShopData.Instance.GetPayCodeIndex(i));
            ShopItemScript.SetNameText(ShopData.Instance.GetName(i));
		}
		BackType = UIBoxType.ShopBox;

		HintText.text = PayTipsData.Instance.GetContent((int)PayTipsData.PayTipKind.Shop);
	}

	public void CloseOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}

	public override void Hide()
	{
		// If another box opened the shop, that box is shown again and the dim stays. Otherwise the
		// dim fades out over 0.5 s.
		if (Instance.BackType != UIBoxType.ShopBox)
		{
			UIController.Instance.Show(Instance.BackType);
		}
		else
		{
			BlackBGControl.Instance.HideBlackBG(0.5f);

		}
		// The reset means the next opening returns nowhere unless a caller calls SetBackType
		// again.
		Instance.SetBackType(UIBoxType.ShopBox);
		UIController.Instance.Hide(UIBoxType.ShopBox);
        // The GameObject stays active until the exit tween finishes and HideCall runs.
        QuitAnim();
	
	}

	public override void BackOnClick()
	{
		this.Hide();
	}

	public override void Show()
	{
		gameObject.SetActive(true);

		BlackBGControl.Instance.ShowBlackBG(50, 0.5f, 0.5f, EventLayer.UI);
        EnterAnim();
	}

	public void SetBackType(UIBoxType backType)
	{
		BackType = backType;
		// A real previous box is also copied into UIController's shopBox.preBoxType. ShopBox
		// itself is not copied.
		if (backType != UIBoxType.ShopBox)
			UIController.Instance.shopBox.preBoxType = backType;
	}


	void Awake()
	{
		Instance = this;
	}

    private void EnterAnim()
    {
        // The panel snaps to the start point first, so every opening animates from the same place.
        // High quality uses a 0.5 s elastic ease and low quality a 0.3 s back ease.
        transform.localPosition = hidePos;
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            Holoville.HOTween.HOTween.To(transform, playTime, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", Vector3.zero)
            .Ease(Holoville.HOTween.EaseType.EaseOutElastic, 0.001f));
        }
        else
        {
            playTime = 0.3f;
            Holoville.HOTween.HOTween.To(transform,playTime , new Holoville.HOTween.TweenParms()
           .Prop("localPosition", Vector3.zero)
           .Ease(Holoville.HOTween.EaseType.EaseInOutBack));
        }
    }

    /// <summary>
    /// Runs as the exit tween's completion callback. It deactivates the box, then restores the UI
    /// event layer.
    /// </summary>
    private void HideCall()
    {
        gameObject.SetActive(false);
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
    }
    private void QuitAnim()
    {
        playTime = 0.3f;
        Holoville.HOTween.HOTween.To(transform, playTime, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", -hidePos)
            .Ease(Holoville.HOTween.EaseType.EaseInOutBack)
            .OnComplete(HideCall));
    }

}
