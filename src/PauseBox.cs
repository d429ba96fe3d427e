using UnityEngine;

/// <summary>
/// The run's pause box, with its quit prompt.
/// </summary>
public class PauseBox : MonoBehaviour
{
    public static PauseBox Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    public void HideQuitGameBox()
    {
    }
}
