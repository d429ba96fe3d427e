using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The main camera, behind the runner on the CameraController rig: it shakes on a hit.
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
