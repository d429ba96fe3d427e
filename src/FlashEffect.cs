/*
 * Pulses a sprite while it is enabled. It snaps to FromColor, tweens to ToColor in 0.2 s and back
 * in 0.4 s, with each OnComplete starting the other tween. The tweens ignore time scale.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 闪光特效
/// </summary>
public class FlashEffect : MonoBehaviour {
    tk2dSprite SelfSprite;
    public Color FromColor = Color.white;
    public Color ToColor = new Color(1, 1, 1, 0.3f);

    void OnEnable() {
        if (SelfSprite == null) { SelfSprite = GetComponent<tk2dSprite>(); }
        SelfSprite.color = FromColor;
        ChangeAlphaTo0();
    }

    void ChangeAlphaTo0() {
        HOTween.To(SelfSprite, 0.2f, new TweenParms().Prop("color", ToColor).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(ChangeAlphaTo1));
    }

    void ChangeAlphaTo1() {
        HOTween.To(SelfSprite, 0.4f, new TweenParms().Prop("color", FromColor).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(ChangeAlphaTo0));
    }


	void OnDisable()
	{
		// Killing the tweens breaks the ping-pong chain, and OnEnable starts a fresh one.
		HOTween.Kill(SelfSprite);
	}

}
