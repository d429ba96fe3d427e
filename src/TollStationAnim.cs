/*
 * Plays the object's clip at five times speed when the player enters the trigger. After about 2
 * seconds it plays the clip backwards.
 */
using UnityEngine;
using System.Collections;

public class TollStationAnim : MonoBehaviour
{
    float resetTime = 2f;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            animation.Stop();
            // Every state gets speed 5, so the forward play runs at five times normal speed.
            foreach (AnimationState iter in animation)
            {
                iter.speed = 5f;
            }
            animation.Play("Take 001");
            StartCoroutine(Reset());
        }
    }

    IEnumerator Reset()
    {
        resetTime = 2f;
        while (resetTime > 0)
        {
            if (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            resetTime -= Time.deltaTime;
            yield return 0;
        }

        // A negative speed plays the clip in reverse, back toward its start pose.
        animation["Take 001"].speed = -5f;

        animation.Play();
    }
}
