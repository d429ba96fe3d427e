/*
 * Shows a floating "+N" tip for power, score or coins at a given local position, then gives itself
 * back to TipPoolManager. Show stores the type, number and position, activates the object and
 * starts ShowEffect. ShowEffect enables one label, sizes it by the number, waits, tweens the tip
 * upward, waits again and recycles it. Power tips also play a local charge particle and ask the
 * pool for a blue one.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TipItemData : MonoBehaviour {
    public EasyFontTextMesh coinTipsText;
    public EasyFontTextMesh energyTipsText;
    public EasyFontTextMesh scoreTipsText;

    public EasyFontTextMesh coinNumText;
    public EasyFontTextMesh energyNumText;
    public EasyFontTextMesh scoreNumText;

    //充能特效
    public ParticleSystem chongNeng1;

    private TipType tipType;
    private int tipNumber;
    private Vector3 upPos;
    private Transform targetTran;
    private Vector3 textPos = Vector3.zero;

    //show tip effects
    public void Show(TipType type,int number,Vector3 pos) {
        tipType = type;
        tipNumber = number;
        textPos = pos;
        gameObject.SetActive(true);

        StartCoroutine("ShowEffect");
    }

    //text show effect
    IEnumerator ShowEffect()
    {
        // The chosen case leaves only its own label active and points targetTran at that label for
        // the sizing step below.
        switch(tipType)
        {
            case TipType.Power:
                coinTipsText.gameObject.SetActive(false);
                energyTipsText.gameObject.SetActive(true);
                targetTran = energyTipsText.transform;
                scoreTipsText.gameObject.SetActive(false);
                energyNumText.text = "+" + tipNumber;
                PlayParticle();
                break;

            case TipType.Score:
                coinTipsText.gameObject.SetActive(false);
                energyTipsText.gameObject.SetActive(false);
                scoreTipsText.gameObject.SetActive(true);
                targetTran = scoreTipsText.transform;
                scoreNumText.text = "+" + tipNumber;
                break;

            case TipType.Golden:
                coinTipsText.gameObject.SetActive(true);
                targetTran = coinTipsText.transform;
                energyTipsText.gameObject.SetActive(false);
                scoreTipsText.gameObject.SetActive(false);
                coinNumText.text = "+" + tipNumber;
                break;
        }

        //根据Tip number的大小来设置不同的向上移动的距离
        if(tipNumber >= 100) {
            targetTran.localScale = Vector3.one * 1.4f;
            targetTran.localPosition = new Vector3(-110,-155,0);
            upPos = new Vector3(0,100,0);
            
        } else if(tipNumber >= 50) {
            targetTran.localScale = Vector3.one * 1.2f;
            targetTran.localPosition = new Vector3(-120,-155,0);
            upPos = new Vector3(0,70,0);
        } else {
            targetTran.localScale = Vector3.one;
            targetTran.localPosition = new Vector3(-125,-155,0);
            upPos = new Vector3(0,50,0);
        }

        // The whole tip moves, not the label; textPos is kept so the tween can target textPos +
        // upPos.
        transform.localPosition = textPos;

        yield return new WaitForSeconds(0.5f);
        HOTween.To(transform, 0.5f, new TweenParms().Prop("localPosition", textPos + upPos)
                   .Ease(EaseType.EaseOutCubic));

        // This wait matches the 0.5 second tween, so the tip is recycled as the rise finishes.
        yield return new WaitForSeconds(0.5f);
        // The coroutine ends here, so reusing the object needs a new Show call.
        TipPoolManager.Instance.Recycle(transform);
    }

    //播放充能粒子
    private void PlayParticle() {
        chongNeng1.transform.localPosition = new Vector3(40,0,0);
        chongNeng1.gameObject.SetActive(true);
        chongNeng1.Play();

        TipPoolManager.Instance.SpawnChongNeng(TipPoolManager.CNParticleType.Blue);
    }
}
