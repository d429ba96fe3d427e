/*
 * Main menu screen that animates its four buttons and cover image in and out, and routes button
 * clicks to other UI boxes through UIController. Show snaps the buttons to off-screen start
 * positions and tweens them inward. On high quality this uses elastic easing and a growing cover;
 * otherwise it uses shorter plain tweens with the cover already at full size. Hide reverses the
 * button moves and, on high quality, defers deactivation and the UIController notice until the
 * cover has shrunk; on low quality both happen at once. The two mode buttons record the game mode
 * and hand over to the model selection box.
 */
using UnityEngine;
using Holoville.HOTween;

public class MainInterfaceControl : UIBoxBase
{

    public Transform QuitGameBox;
    public Transform StartGame;
    public Transform SettingBt;
    public Transform NewActivityBt;
    public Transform ActivityCenterBt;
    public Transform InterfaceCover;
    public override void Init()
    {

    }

    public override void Show()
    {
        this.gameObject.SetActive(true);
        // These are the start positions; Hide tweens the buttons back to the same points, while
        // ShowButton tweens to the resting points without resetting them first.
        StartGame.localPosition = new Vector3(0, -600, 0);
        SettingBt.localPosition = new Vector3(380f, 350f, 0);
        NewActivityBt.localPosition = new Vector3(-365f, -320f, 0);
        ActivityCenterBt.localPosition = new Vector3(365, -312, 0);

        if (QualitySetting.IsHighQuality)
        {
            float playTime = 0.5f;
            // The cover grows from zero only on high quality; the low-quality branch sets it to
            // full size directly.
            InterfaceCover.localScale = Vector3.zero;
            HOTween.To(StartGame, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(0, -300, 0))
            .Ease(EaseType.EaseOutElastic));
            HOTween.To(SettingBt, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(195, 350f, 0))
            .Ease(EaseType.EaseOutElastic));
			HOTween.To(NewActivityBt, playTime, new TweenParms ()
			.Prop ("localPosition", new Vector3 (-165f, -320f, 0))
			.Ease (EaseType.EaseOutElastic));
            HOTween.To(ActivityCenterBt, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(165f, -312f, 0))
            .Ease(EaseType.EaseOutElastic));
            HOTween.To(InterfaceCover, playTime, new TweenParms()
            .Prop("localScale", Vector3.one)
            .Ease(EaseType.EaseOutElastic, 0.5f));
        }
        else
        {
            float playTime = 0.3f;
            InterfaceCover.localScale = Vector3.one;
            HOTween.To(StartGame, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(0, -300, 0)));
            HOTween.To(SettingBt, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(195, 350f, 0)));
			HOTween.To(NewActivityBt, playTime, new TweenParms ()
			.Prop ("localPosition", new Vector3 (-165f, -320f, 0)));
            HOTween.To(ActivityCenterBt, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(165f, -312f, 0)));
        }
    }

    public override void Hide()
    {
        if (QualitySetting.IsHighQuality)
        {
            float playTime = 0.5f;
            HOTween.To(StartGame, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(0, -600, 0)));
            HOTween.To(SettingBt, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(380f, 350f, 0)));
			HOTween.To(NewActivityBt, playTime, new TweenParms ()
			.Prop ("localPosition", new Vector3 (-365f, -320f, 0)));
            HOTween.To(ActivityCenterBt, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(365f, -312f, 0)));
            // HideCall is timed by this 0.2 s tween rather than by the 0.5 s button tweens.
            HOTween.To(InterfaceCover, 0.2f, new TweenParms()
            .Prop("localScale", Vector3.zero)
            .OnComplete(HideCall));
        }
        else
        {
            // Low quality skips the slide-out and hides immediately.
            this.gameObject.SetActive(false);
            UIController.Instance.Hide(UIBoxType.MainInterface);
        }
    }

    void HideCall()
    {
        this.gameObject.SetActive(false);
        UIController.Instance.Hide(UIBoxType.MainInterface);
    }

    public override void BackOnClick()
    {
        // Back is ignored while the quit box is still tweening, so it is not shown again
        // mid-animation.
        if (HOTween.IsTweening(QuitGameBox)) return;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.QuitGameBox);
    }

    /// <summary>
    /// Repeats Show's button tweens from wherever the buttons currently are, leaving the cover
    /// untouched, then plays the start sound and starts the background music 3.5 s later.
    /// </summary>
    public void ShowButton()
    {
        if (QualitySetting.IsHighQuality)
        {
            float playTime = 0.5f;
            HOTween.To(StartGame, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(0, -300, 0))
            .Ease(EaseType.EaseOutElastic));
            HOTween.To(SettingBt, playTime, new TweenParms()
                .Prop("localPosition", new Vector3(195, 350f, 0))
                .Ease(EaseType.EaseOutElastic));
			HOTween.To(NewActivityBt, playTime, new TweenParms ()
			.Prop ("localPosition", new Vector3 (-165f, -320f, 0))
				.Ease (EaseType.EaseOutElastic));
            HOTween.To(ActivityCenterBt, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(165f, -312f, 0))
            .Ease(EaseType.EaseOutElastic));
        }
        else
        {
            float playTime = 0.3f;
            HOTween.To(StartGame, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(0, -300, 0)));
            HOTween.To(SettingBt, playTime, new TweenParms()
                .Prop("localPosition", new Vector3(195, 350f, 0)));
			HOTween.To(NewActivityBt, playTime, new TweenParms ()
			.Prop ("localPosition", new Vector3 (-165f, -320f, 0)));
            HOTween.To(ActivityCenterBt, playTime, new TweenParms()
            .Prop("localPosition", new Vector3(165f, -312f, 0)));
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.StartGame);
        // Invoke finds the method by its name string, so renaming DelayPlayBGMusic requires
        // changing this string as well.
        Invoke("DelayPlayBGMusic", 3.5f);
    }

    void DelayPlayBGMusic()
    {
        AudioManger.Instance.PlayMusic(AudioManger.MusicName.UIBackground);
    }

    /// <summary>
    /// Unlike BackOnClick, this opens the quit box without checking whether it is tweening.
    /// </summary>
    void BackBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.QuitGameBox);
    }

    void SettingBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.SettingBox);
    }

    void StartXunbaoModeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        // On high quality the model box opens 0.2 s later, matching the cover shrink in Hide; on
        // low quality it is shown at once, before SetGameMode runs.
        if (QualitySetting.IsHighQuality)
        {
            Invoke("DelayShowModelBox", 0.2f);
        }
        else
        {
            DelayShowModelBox();
        }
        PlayerData.Instance.SetGameMode("XunBao");
        Hide();
    }

    void StartWujingModeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        if (QualitySetting.IsHighQuality)
        {
            // Same flow as StartXunbaoModeOnClick, but with the "WuJin" mode.
            Invoke("DelayShowModelBox", 0.2f);
        }
        else
        {
            DelayShowModelBox();
        }
        PlayerData.Instance.SetGameMode("WuJin");
        Hide();
    }

    void DelayShowModelBox()
    {
        UIController.Instance.Show(UIBoxType.ModelBox);
    }

    void NewActivityBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Gift);
		// The first-buy box is shown while GetFirstBuyState returns false; once it returns true,
		// the button opens the super gift bag instead.
		if (!PlayerData.Instance.GetFirstBuyState()) {
			UIController.Instance.Show (UIBoxType.FirstBuyBox);
		} else {
			UIController.Instance.Show (UIBoxType.SupperGiftBagBox);
		}
    }

    void ActivityCenterBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // isFisrtIn is set on every entry through this button, before the box is shown.
        ActivityCenterControl.Instance.isFisrtIn = true;
        UIController.Instance.Show(UIBoxType.ActivityCenterBox);
    }
}
