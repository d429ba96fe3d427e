/*
 * Spring pickup that launches the player through StartTakeOff at the spring's position. While the
 * player is enlarged, the spring is knocked away instead.
 */
using UnityEngine;
using System.Collections;

public class Spring : PropsBase
{

    public override void GetItem()
    {
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
        {
            // Uses the same flight as ObstacleBase's default: 2 seconds of unpaused time along (0,
            // 0.259, 0.966) at 80, then the spring is hidden.
            StartCoroutine(MovingItem());
            return;
        }
        PlayerController.Instance.StartTakeOff(GameData.SpringJumpSpeed, this.transform.position);
    }

    IEnumerator MovingItem()
    {
        //飞行时间
        float flytime = 2f;
        while (flytime > 0)
        {
            // The flight and its timer stop while paused.
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            flytime -= Time.deltaTime;
            transform.Translate(new Vector3(0, 0.259f, 0.966f) * 80 * Time.deltaTime);
            yield return 0;
        }
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the child ParticleSystem effect, which Reset stops.
    /// </summary>
    public override void PlayItemAnimation()
    {
        transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>().Play();
    }

    public override void Reset()
    {
        base.Reset();
        transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>().Stop();
    }
}
