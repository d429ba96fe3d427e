/*
 * Drains a clipped bar from full to empty over a given number of seconds, then hides it; the timer
 * stops while the game is paused. CountDownEnd is virtual so subclasses can react when the time
 * runs out.
 */
using UnityEngine;
using System.Collections;

public class UIProgress : MonoBehaviour {
    public tk2dClippedSprite front;

    protected float maxValue;
    protected float countValue;

    public void StartCountDown(float maxValueTemp) {
        gameObject.SetActive(true);
        // Stopping by name first makes a restart replace a running countdown instead of running
        // two at once.
        StopCoroutine("CountDown");
        maxValue = maxValueTemp;
        countValue = maxValueTemp;
        StartCoroutine("CountDown");
    }

    IEnumerator CountDown() {
        // A max of zero or less skips the loop and ends at once.
        while(countValue > 0f)
        {
            //是否暂停
            while(GameData.Instance.IsPause)
            {
                yield return 0;
            }

            countValue -= Time.deltaTime;
            // With a max of 5 and 2.5 left, the bar is clipped to half its width.
            front.ClipRect = new Rect(0,0,countValue/maxValue,1);
            yield return 0;
        }
        CountDownEnd();
    }

    protected virtual void CountDownEnd() {
        StopCoroutine("CountDown");
        gameObject.SetActive(false);
    }
}
