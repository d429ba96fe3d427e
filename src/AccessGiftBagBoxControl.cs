using UnityEngine;

/// <summary>
/// The paid gift bags box, opened from the hero box: one GiftBagItem row per AccessGiftBagData row,
/// each bought through billing.
/// </summary>
public class AccessGiftBagBoxControl : UIBoxBase
{
    public Transform ItemContainer;

    private UnityEngine.Object GiftBagItemObj;
    private Vector3 FirstItemPos = new Vector3(-200f, 0f, 0f);
    private float ItemWidth = 200f;


    /// <summary>
    /// Rows are named "GiftBagItem" + id, from the left.
    /// </summary>
    public override void Init()
    {
        GiftBagItemObj = Resources.Load("UIScene/GiftBagItem");
        for (int i = 1; i <= AccessGiftBagData.Instance.GetDataRow(); i++)
        {
            Transform item = ((GameObject)Instantiate(GiftBagItemObj)).transform;
            item.parent = ItemContainer;
            item.name = "GiftBagItem" + i;
            item.localPosition = new Vector3(FirstItemPos.x + ItemWidth * (i - 1), FirstItemPos.y, FirstItemPos.z);
            item.GetComponent<GiftBagItem>().InitItem(i);
        }
    }

    public override void Show()
    {
        SlideIn();
    }

    /// <summary>
    /// The hero box under it is the box shown again.
    /// </summary>
    public override void Hide()
    {
        SlideOut(UIBoxType.AccessGiftBagBox);
    }

    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    private void CloseBtOnClick()
    {
        BackOnClick();
    }
}
