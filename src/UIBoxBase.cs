using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Base of the menu boxes that UIController shows and hides by UIBoxType.
/// </summary>
public class UIBoxBase : MonoBehaviour
{
    /// <summary>
    /// The box to go back to when this one closes.
    /// </summary>
    [HideInInspector]
    public UIBoxType preBoxType;

    public virtual void Init()
    {
    }

    public virtual void Show()
    {
    }

    public virtual void Hide()
    {
    }

    /// <summary>
    /// The phone's back key; closes the box unless the box says otherwise.
    /// </summary>
    public virtual void BackOnClick()
    {
        Hide();
    }

    /// <summary>
    /// Drops the box in from 1000 above over the dim backdrop, in 0.4 seconds.
    /// </summary>
    protected void SlideIn()
    {
        transform.localPosition = new Vector3(0, 1000f, 0);
        gameObject.SetActive(true);
        BlackBGControl.Instance.ShowBlackBG(19, 0.4f, 0.5f, EventLayer.UI);
        HOTween.To(transform, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBack));
    }

    /// <summary>
    /// Drops the box out below and turns it off; the box it was opened over is shown again.
    /// </summary>
    protected void SlideOut(UIBoxType boxType)
    {
        BlackBGControl.Instance.HideBlackBG(0.4f);
        UIController.Instance.Hide(boxType);
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        HOTween.To(transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(0, -1000f, 0)).Ease(EaseType.EaseInOutBack).OnComplete(SlideOutEnd));
    }

    void SlideOutEnd()
    {
        gameObject.SetActive(false);
    }
}
