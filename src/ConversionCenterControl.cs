using UnityEngine;

/// <summary>
/// The exchange box, one ConversionItem row per ConversionCenterData row. Opened from the hero box
/// or the activity centre, it closes back to the one it came from.
/// </summary>
public class ConversionCenterControl : UIBoxBase
{
    public static ConversionCenterControl Instance;

    public Transform ItemContainer;

    /// <summary>
    /// Set when the box was opened from the activity centre, to go back there.
    /// </summary>
    [HideInInspector]
    public bool BackCenter;

    private UnityEngine.Object ConversionItemObj;
    private Vector3 FirstItemPos = new Vector3(0f, 160f, 0f);
    private float ItemHight = 80f;


    /// <summary>
    /// Rows are named "ConversionItem" + id, from the top.
    /// </summary>
    public override void Init()
    {
        Instance = this;
        ConversionItemObj = Resources.Load("UIScene/ConversionItem");
        for (int i = 1; i <= ConversionCenterData.Instance.GetDataRow(); i++)
        {
            Transform item = ((GameObject)Instantiate(ConversionItemObj)).transform;
            item.parent = ItemContainer;
            item.name = "ConversionItem" + i;
            item.localPosition = new Vector3(FirstItemPos.x, FirstItemPos.y - ItemHight * (i - 1), FirstItemPos.z);
        }
    }

    /// <summary>
    /// The rows read the counts again, as the items change elsewhere.
    /// </summary>
    public override void Show()
    {
        for (int i = 1; i <= ItemContainer.childCount; i++)
        {
            ItemContainer.FindChild("ConversionItem" + i).GetComponent<ConversionItem>().InitItem(i);
        }
        SlideIn();
    }

    public override void Hide()
    {
        SlideOut(UIBoxType.ConversionCenterBox);
    }

    /// <summary>
    /// Opened from the hero box, that box is still shown under this one.
    /// </summary>
    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
        if (BackCenter)
        {
            UIController.Instance.Show(UIBoxType.ActivityCenterBox);
        }
    }

    private void CloseBtOnClick()
    {
        BackOnClick();
    }
}
