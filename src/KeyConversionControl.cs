/*
 * Slide-in box where the player types a redeem key; opening it hides the activity center, and
 * closing it by either button shows the activity center again. Show starts the box above the
 * screen and tweens it to the centre; Hide tweens it to (0, -1000, 0) and leaves the object
 * active.
 */
using UnityEngine;
using Holoville.HOTween;

public class KeyConversionControl : UIBoxBase
{
    [HideInInspector]
    public static KeyConversionControl Instance;

    private tk2dUITextInput KeyConversion;

    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(0, 1000, 0);

    void OnEnable() 
    {
        // The input field is looked up once, on the first enable, as the first tk2dUITextInput
        // found in the scene.
        if (KeyConversion == null)
        {
            KeyConversion = FindObjectOfType(typeof(tk2dUITextInput)) as tk2dUITextInput;
        }
    }

    public override void Init()
    {
        // Only the first instance to run Init becomes Instance.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public override void Show()
    {
        ActivityCenterControl.Instance.Hide();
        transform.localPosition = hidePos;
        this.gameObject.SetActive(true);

        BlackBGControl.Instance.ShowBlackBG(19, playTime, 0.5f, EventLayer.UI);

        HOTween.To(this.transform, playTime, new TweenParms()
                    .Prop("localPosition", Vector3.zero)
                    .Ease(EaseType.EaseInOutBack));
    }


    public override void Hide()
    {
        BlackBGControl.Instance.HideBlackBG(playTime);
        UIController.Instance.Hide(UIBoxType.KeyConversionBox);
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        HOTween.To(this.transform, playTime, new TweenParms()
                    .Prop("localPosition", -hidePos)
                    .Ease(EaseType.EaseInOutBack));
    }

    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        UIController.Instance.Show(UIBoxType.ActivityCenterBox);
    }

    private void CloseKeyConversionBoxOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        UIController.Instance.Show(UIBoxType.ActivityCenterBox);
    }


    private void SureBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        string keyStr = KeyConversion.Text;
        // The key is only written to the debug log, with a fixed message substituted when the
        // field is empty.
        if (keyStr == string.Empty) { keyStr = "未输入兑换码"; }
        Debug.Log(" Conversion Key: " + keyStr);
    }
}
