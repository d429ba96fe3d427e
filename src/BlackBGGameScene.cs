/*
 * Works like BlackBGControl, but it does not record the current sorting order and it can show the
 * background instantly. ShowBlackBG sets the sorting order and layer and kills any running colour
 * tween. It then either assigns the alpha directly or tweens to it.
 */
using UnityEngine;
using Holoville.HOTween;
/// <summary>
/// 背景动画
/// </summary>
public class BlackBGGameScene : MonoBehaviour {
    public static BlackBGGameScene Instance;

    tk2dSprite BlackBg;

    void OnEnable() {
        if (Instance == null) {
            Instance = this;
        }
        if (BlackBg == null) {
            BlackBg = transform.GetComponent<tk2dSprite>();
        }
    }

    public void ShowBlackBG(int BgLayer = 1, float playTime = 0, float colorA = 0.5f, EventLayer evetLayer = EventLayer.UI) {
        renderer.sortingOrder = BgLayer;
        switch (evetLayer) {
            case EventLayer.UI:
                gameObject.layer = 5;
                break;
            case EventLayer.Dialog:
                gameObject.layer = 12;
                break;
            case EventLayer.SecondDialog:
                gameObject.layer = 13;
                break;
            case EventLayer.ThirdDialog:
                gameObject.layer = 14;
                break;
        }
		HOTween.Kill(BlackBg);
		// A zero playTime sets the colour at once instead of starting a zero-length tween.
		// HideBlackBG has no such shortcut and always starts a tween.
		if(playTime==0){
			BlackBg.color = new Color(1, 1, 1, colorA);
			return;
		}
        HOTween.To(BlackBg, playTime, new TweenParms().Prop("color", new Color(1, 1, 1, colorA)));
    }

    public void HideBlackBG(float playTime = 0) {
		HOTween.Kill(BlackBg);
        HOTween.To(BlackBg, playTime, new TweenParms().Prop("color", new Color(1, 1, 1, 0)));
    }
}
