/*
 * Keeps one shared dimming sprite that sits behind popups. ShowBlackBG sets its sorting order and
 * layer and fades it to a target alpha, and HideBlackBG fades it to transparent. Both kill the
 * sprite's running tween first, so the newest fade replaces any earlier one.
 */
using UnityEngine;
using Holoville.HOTween;
/// <summary>
/// 背景动画
/// </summary>
public class BlackBGControl : MonoBehaviour {
    public static BlackBGControl Instance;

    public int CurBgLayer;
    tk2dSprite BlackBg;

    void OnEnable() {
        if (Instance == null) {
            Instance = this;
        }
        if (BlackBg == null) {
            BlackBg = transform.GetComponent<tk2dSprite>();
        }
        CurBgLayer = 1;
    }

	public void ShowBlackBG(int BgLayer=1,float playTime = 0, float colorA=0.5f, EventLayer evetLayer = EventLayer.UI) {
        renderer.sortingOrder = BgLayer;
        CurBgLayer = BgLayer;
		// The layer indices match the raycast masks EventLayerController assigns, for example 12
		// for mask 4096. Any other EventLayer value leaves the layer unchanged.
		switch(evetLayer)
		{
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
        HOTween.To(BlackBg, playTime, new TweenParms().Prop("color", new Color(1 , 1, 1, colorA)));
    }

    public void HideBlackBG(float playTime = 0) {
        HOTween.Kill(BlackBg);
        HOTween.To(BlackBg, playTime, new TweenParms().Prop("color", new Color(1, 1, 1, 0)));
    }
}
