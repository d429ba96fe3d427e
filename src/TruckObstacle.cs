/*
 * Truck that moves toward the middle lane when its item animation is triggered. Once within 30
 * units of the player, it slides sideways for half a second of unpaused time. Reset restores its
 * children.
 */
using UnityEngine;
using System.Collections;

public class TruckObstacle : ObstacleBase
{
    private Vector3 moveDirect;
    float speed = 7.2f;
    float moveTime = 0.5f;

    public override void PlayItemAnimation()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        // Reset on each call, so every trigger gets a full half second.
        moveTime = 0.5f;
        // In the middle lane it stands still.
        if (transform.localPosition.x <= -1.8f)
        {
            moveDirect = Vector3.right;
        }
        else if (transform.localPosition.x >= 1.8f)
        {
            moveDirect = Vector3.left;
        }
        else
        {
            moveDirect = Vector3.zero;
        }
        while (moveTime > 0)
        {
            // Movement and the timer both wait while the truck is more than 30 units ahead of the
            // player or the game is paused.
            while (transform.position.z - PlayerController.Instance.transform.position.z > 30 || GameData.Instance.IsPause)
            {
                yield return 0;
            }
            moveTime -= Time.deltaTime;
            // 0.5 seconds at 7.2 moves the truck 3.6 units from an outer lane toward the centre.
            transform.Translate(moveDirect * speed * Time.deltaTime);
            yield return 0;

        }
    }

    public override void Reset()
    {
        base.Reset();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = Vector3.zero;
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }

}
