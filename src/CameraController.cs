using UnityEngine;

/// <summary>
/// The play scene's main camera, following the runner.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void StartRun()
    {
    }

    /// <summary>
    /// Called every frame of the run.
    /// </summary>
    public void MoveForward()
    {
    }

    public void Win()
    {
    }
}
