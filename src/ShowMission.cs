/*
 * Drops a mission banner in from above and sends it away again. Init stores this component in
 * Instance; callers then set the text and icon and call Show. The coroutine snaps the banner to
 * the hidden spot, bounces it to the target, holds it and then tweens it out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class ShowMission : MonoBehaviour {
    public static ShowMission Instance;
    public EasyFontTextMesh ContentText;
    public tk2dSprite MissionIcon;

    //弹出效果
    private Vector3 HidePos = new Vector3(0,1000,0);
    private Vector3 TargetPos = new Vector3(0,150,0);

    public void Init() {
        Instance = this;
    }

    //设置show mission文字
    public void SetMissionText(string text) {
        ContentText.text = text;
    }

    //设置mission图片
    public void SetMissionIcon(string iconName) {
        MissionIcon.SetSprite(iconName);
    }

    //Show文本，如果有icon也会显示
    public void Show() {
        StartCoroutine("ShowMissionEffect");
    }

    //执行show mission效果
    IEnumerator ShowMissionEffect() {
        transform.localPosition = HidePos;
        HOTween.To(transform, 1.5f, new TweenParms().Prop("localPosition", TargetPos).Ease(EaseType.EaseOutBounce));
        // The 2.5 second wait covers the 1.5 second drop plus about one second of hold.
        yield return new WaitForSeconds(2.5f);
        // The exit target is -HidePos, (0,-1000,0), so the banner leaves downward instead of going
        // back up.
        HOTween.To(transform, 1.5f, new TweenParms().Prop("localPosition", -HidePos).Ease(EaseType.EaseOutBounce));
    }
}
