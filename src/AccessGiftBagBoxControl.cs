using UnityEngine;
using Holoville.HOTween;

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

    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000f, 0);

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
        transform.localPosition = hidePos;
        gameObject.SetActive(true);
        BlackBGControl.Instance.ShowBlackBG(19, playTime, 0.5f, EventLayer.UI);
        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBack));
    }

    /// <summary>
    /// The hero box under it is the box shown again.
    /// </summary>
    public override void Hide()
    {
        BlackBGControl.Instance.HideBlackBG(playTime);
        UIController.Instance.Hide(UIBoxType.AccessGiftBagBox);
        MonoSingletonBase<EventLayerController>.Instance.SetEventLayer(EventLayer.UI);
        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
    }

    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    void HideCall()
    {
        gameObject.SetActive(false);
    }

    private void CloseBtOnClick()
    {
        BackOnClick();
    }
}
