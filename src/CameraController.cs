using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The play scene's camera rig, with the main camera (CameraFollow) as its child. It rides level
/// with the runner along the road; at the win it turns round to face the runner.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The intro starts with the rig at the runner.
    /// </summary>
    public void StartRun()
    {
        MoveForward();
    }

    /// <summary>
    /// Called every frame of the run.
    /// </summary>
    public void MoveForward()
    {
        transform.position = new Vector3(0, 0, PlayerController.Instance.transform.position.z);
    }

    public void Win()
    {
        HOTween.To(transform, 1f, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 180, 0)));
    }
}
