using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menu scene's manager: starts the scene and shows and hides the boxes by UIBoxType. The
/// phone's back key goes to the box shown.
/// </summary>
public class UIController : MonoBehaviour
{
    public static UIController Instance;

    [HideInInspector]
    public UIBoxType curBoxType;

    public MainInterfaceControl mainInterface;
    public SigninBox signinBox;
    public QuitGameBoxControl quitGameBox;
    public SupperGiftBagBoxControl supperGiftBagBox;
    public ActivityCenterControl activityCenterBox;
    public TurnplateControl turnplateBox;
    public NewTurnplateBoxControl newTurnplateBox;
    public KeyConversionControl keyConversionBox;
    public SystemAwardBoxControl systemAwardBox;
    public ModelBox modelBox;
    public AoteJiaZhuBoxControl aoteJiazhuBox;
    public ConversionCenterControl conversionCenterBox;
    public AccessGiftBagBoxControl accessGiftBagBox;
    public DuplicateBoxManage duplicateBox;
    public LevelInfoBoxControl levelInfoBox;
    public StrengthBoxManage strngthBox;
    public ShopManage shopBox;
    public GiftBox giftBox;

    /// <summary>
    /// The boxes whose Init has run.
    /// </summary>
    private List<UIBoxBase> initBoxList = new List<UIBoxBase>();

    /// <summary>
    /// The boxes open, the one shown last.
    /// </summary>
    private List<UIBoxType> showBoxList = new List<UIBoxType>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The main menu is up with its buttons off screen. The daily sign-in box comes first when one
    /// is due, and its confirm brings in the buttons; otherwise they come in at once.
    /// </summary>
    void Start()
    {
        EventLayerController.Instance.Init();
        DialogCameraLayerControl.Instance.Init();

        curBoxType = UIBoxType.MainInterface;
        showBoxList.Add(UIBoxType.MainInterface);
        InitBox(UIBoxType.MainInterface);
        InitBox(UIBoxType.SigninBox);
        if (signinBox.isSignin)
        {
            LoadingPage.Instance.ShowMainInterfaceButton();
        }
        else
        {
            signinBox.Show();
        }
    }

    void Update()
    {
        // The sign-in and the new wheel's spin turn the back key off until they are done.
        if (Input.GetKeyDown(KeyCode.Escape) && PublicSceneObject.IsReceiveAndroidBackKeyEvent)
        {
            UIBoxBase box = GetBox(curBoxType);
            // The summon panel is no box of its own: the back key closes it as its close button does.
            if (curBoxType == UIBoxType.AotemanZaohuan)
            {
                AotemanZaohuan.Instance.SendMessage("CloseBtOnClick");
            }
            else if (box != null)
            {
                box.BackOnClick();
            }
        }
    }

    /// <summary>
    /// Opens the box over the one shown. A type with no box (SettingBox, FirstBuyBox) leaves the
    /// screen as it is.
    /// </summary>
    public void Show(UIBoxType boxType)
    {
        UIBoxBase box = InitBox(boxType);
        if (box == null)
        {
            return;
        }
        // Set after Show, so that the hero box's card does not play the hero's voice a second time.
        box.Show();
        showBoxList.Remove(boxType);
        showBoxList.Add(boxType);
        curBoxType = boxType;
    }

    /// <summary>
    /// Called by each box's own Hide: when it was the box shown, the box it was opened over is the
    /// one shown again.
    /// </summary>
    public void Hide(UIBoxType boxType)
    {
        showBoxList.Remove(boxType);
        if (boxType == curBoxType)
        {
            curBoxType = showBoxList.Count > 0 ? showBoxList[showBoxList.Count - 1] : UIBoxType.MainInterface;
        }
    }

    /// <summary>
    /// The box of the type, initialised once.
    /// </summary>
    private UIBoxBase InitBox(UIBoxType boxType)
    {
        UIBoxBase box = GetBox(boxType);
        if (box != null && !initBoxList.Contains(box))
        {
            initBoxList.Add(box);
            box.Init();
        }
        return box;
    }

    private UIBoxBase GetBox(UIBoxType boxType)
    {
        switch (boxType)
        {
            case UIBoxType.MainInterface: return mainInterface;
            case UIBoxType.SigninBox: return signinBox;
            case UIBoxType.QuitGameBox: return quitGameBox;
            case UIBoxType.SupperGiftBagBox: return supperGiftBagBox;
            case UIBoxType.ActivityCenterBox: return activityCenterBox;
            case UIBoxType.TurnplateBox: return turnplateBox;
            case UIBoxType.NewTurnplateBox: return newTurnplateBox;
            case UIBoxType.KeyConversionBox: return keyConversionBox;
            case UIBoxType.SystemAwardBox: return systemAwardBox;
            case UIBoxType.ModelBox: return modelBox;
            case UIBoxType.AoteJiazhuBox: return aoteJiazhuBox;
            case UIBoxType.ConversionCenterBox: return conversionCenterBox;
            case UIBoxType.AccessGiftBagBox: return accessGiftBagBox;
            case UIBoxType.DuplicateBox: return duplicateBox;
            case UIBoxType.LevelInfoBox: return levelInfoBox;
            case UIBoxType.StrngthBox: return strngthBox;
            case UIBoxType.ShopBox: return shopBox;
            case UIBoxType.GiftBox: return giftBox;
        }
        return null;
    }
}
