/*
 * Runs a popup that hides the activity center and slides down from y 1000 over a dimmed
 * background. Hide slides it up to y -1000. Closing through either button then shows the activity
 * center again.
 */
using UnityEngine;
using Holoville.HOTween;

public class SystemAwardBoxControl : UIBoxBase
{
	private float playTime = 0.4f;
	private Vector3 hidePos = new Vector3(0, 1000f, 0);

	public override void Init(){
		
	}

	public override void Show(){
		ActivityCenterControl.Instance.Hide();
		// The box is placed off screen before activation, so it never shows at the centre before
		// the tween starts.
		transform.localPosition = hidePos;
		gameObject.SetActive(true);
		BlackBGControl.Instance.ShowBlackBG(19, playTime, 0.5f, EventLayer.UI);
		HOTween.To (this.transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBack));
	}

	public override void Hide(){
		BlackBGControl.Instance.HideBlackBG(playTime);
		UIController.Instance.Hide(UIBoxType.SystemAwardBox);
		EventLayerController.Instance.SetEventLayer(EventLayer.UI);
		// No completion callback is attached, so the object stays active after sliding out.
		HOTween.To (this.transform, playTime, new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack));
	}

	public override void BackOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
		UIController.Instance.Show(UIBoxType.ActivityCenterBox);
	}

	private void CloseSystemAwardBoxOnClick() {
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
		UIController.Instance.Show(UIBoxType.ActivityCenterBox);
	}
}
