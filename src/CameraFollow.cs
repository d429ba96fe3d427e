using UnityEngine;

/// <summary>
/// Keeps the camera behind the runner and shakes it on a hit.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ActiveShake()
    {
    }

    public void Win()
    {
    }
}
