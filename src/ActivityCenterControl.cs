using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The activity centre box, opened from the main menu; its buttons open the prize wheels, the code
/// box, the system awards and the exchange. Each of them hides this box when it shows and shows it
/// again when it closes.
/// </summary>
public class ActivityCenterControl : UIBoxBase
{
    public static ActivityCenterControl Instance;

    /// <summary>
    /// Set by the main menu before Show: the box slides in. Shown again by a box closing, it is
    /// back at once.
    /// </summary>
    [HideInInspector]
    public bool isFisrtIn;

    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000f, 0);

    /// <summary>
    /// Kept from the scene's start, as the main menu sets isFisrtIn before the first Show; the box
    /// starts hidden.
    /// </summary>
    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public override void Show()
    {
        // A slide out still running from the box that opened over it would hide it again.
        HOTween.Kill(transform);
        gameObject.SetActive(true);
        BlackBGControl.Instance.ShowBlackBG((int)SpriteOrder.ActivityBoxBG, playTime, 0.5f, EventLayer.UI);
        if (isFisrtIn)
        {
            transform.localPosition = hidePos;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBack));
        }
        else
        {
            transform.localPosition = Vector3.zero;
        }
        isFisrtIn = false;
    }

    /// <summary>
    /// Called by the boxes it opens, which bring their own backdrop; closing to the main menu fades
    /// it out.
    /// </summary>
    public override void Hide()
    {
        UIController.Instance.Hide(UIBoxType.ActivityCenterBox);
        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
    }

    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        BlackBGControl.Instance.HideBlackBG(playTime);
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        Hide();
    }

    void HideCall()
    {
        gameObject.SetActive(false);
    }

    private void TurnplateBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.TurnplateBox);
    }

    private void NewTurnplateBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.NewTurnplateBox);
    }

    private void KeyConversionBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.KeyConversionBox);
    }

    private void SystemAwardBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.SystemAwardBox);
    }

    /// <summary>
    /// The exchange, opened from here, closes back here.
    /// </summary>
    private void ConversionCenterBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CoinCollision);
        Hide();
        UIController.Instance.Show(UIBoxType.ConversionCenterBox);
        ConversionCenterControl.Instance.BackCenter = true;
    }
}
