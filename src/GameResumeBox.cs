/*
 * Resumes a paused game, either at once through ResumeGame or after a 3-2-1 countdown started by
 * Show. Both paths end by re-enabling the back key, clearing GameData.IsPause and returning the
 * event layer to UI. The countdown path first blocks the back key and moves input to the Dialog
 * layer.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GameResumeBox : MonoBehaviour
{
    public static GameResumeBox Instance = null;

    public tk2dSprite NumberText;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
        GameBackClickManage.Instance.AndroidBackKeyEnable = false;

        StartCoroutine("StartNumberEffect");
    }

    /// <summary>
    /// Each digit lasts one second: 0.2 s, then the countdown sound, then 0.8 s. With the 0.2 s
    /// lead-in, the whole countdown takes about 3.2 s.
    /// </summary>
    IEnumerator StartNumberEffect()
    {
        yield return new WaitForSeconds(0.2f);
        NumberText.gameObject.SetActive(true);
        int number = 3;
        while (number > 0)
        {
            NumberText.SetSprite(number.ToString());

            // HOTween.From jumps the digit to unit scale and tweens it back to its current scale
            // over 0.5 s.
            HOTween.From(NumberText.transform, .5f, new TweenParms().Prop("localScale", Vector3.one));
            yield return new WaitForSeconds(0.2f);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CountDown);
            yield return new WaitForSeconds(0.8f);
            number--;
        }

        NumberText.gameObject.SetActive(false);
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        GameData.Instance.IsPause = false;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
    }

    public void ResumeGame()
    {
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        GameData.Instance.IsPause = false;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
    }
}
