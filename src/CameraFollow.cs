using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The main camera, behind the runner on the CameraController rig: it follows the runner from
/// lane to lane and shakes on a hit.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    private Vector3 origPos;

    void Awake()
    {
        Instance = this;
        origPos = transform.localPosition;
    }

    /// <summary>
    /// Eases toward the runner's lane; not while shaking.
    /// </summary>
    void LateUpdate()
    {
        if (HOTween.IsTweening(transform))
        {
            return;
        }
        Vector3 lanePos = origPos + new Vector3(PlayerController.Instance.transform.position.x, 0, 0);
        transform.localPosition = Vector3.Lerp(transform.localPosition, lanePos, 5 * Time.deltaTime);
    }

    /// <summary>
    /// A shake still going ends first, so the camera shakes round its place.
    /// </summary>
    public void ActiveShake()
    {
        HOTween.Complete(transform);
        HOTween.Shake(transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0.3f, 0.3f, 0)), 1f, 0.1f);
    }

    /// <summary>
    /// The shake stops and the camera goes back behind the middle lane, where the runner stops.
    /// </summary>
    public void Win()
    {
        HOTween.Kill(transform);
        transform.localPosition = origPos;
    }
}
