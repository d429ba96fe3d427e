/*
 * Shows the score from GameData's score event on this object's text mesh while enabled. In WuJin
 * mode, reaching the stored highest score reveals a max-score icon with a bounce tween.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class ScoreCount : MonoBehaviour
{
    private tk2dTextMesh scoreText;
    public GameObject MaxScoreIcon;

    private void OnEnable()
    {
        GameData.Instance.ScoreCountEvent += ScoreCountChange;
        scoreText = GetComponent<tk2dTextMesh>();
    }

    private void OnDisable()
    {
        GameData.Instance.ScoreCountEvent -= ScoreCountChange;
    }

    private void ScoreCountChange(float scoreNum)
    {
        // The cast truncates, so 12.9 shows as 12.
        scoreText.text = ((int)scoreNum).ToString();

        if (PlayerData.Instance.GetGameMode().CompareTo("WuJin") != 0)
        {
            return;
        }

        if (scoreNum >= GameData.Instance.WuJinHighestScore)
        {
            ShowMaxScoreIcon();
        }
    }

    private void ShowMaxScoreIcon()
    {
        // Nothing happens if the icon is already active or the stored best is zero.
        if (MaxScoreIcon.activeSelf || GameData.Instance.WuJinHighestScore == 0)
        {
            return;
        }

        MaxScoreIcon.SetActive(true);
        // From animates from 300 units lower at fivefold scale back to the current position and
        // scale over one second.
        HOTween.From(MaxScoreIcon.transform, 1f, new TweenParms().Prop("localPosition", MaxScoreIcon.transform.localPosition + new Vector3(0f, -300f, 0f)).Prop("localScale", new Vector3(5f, 5f, 5f)).Ease(EaseType.EaseOutBounce));
    }
}
