using UnityEngine;

/// <summary>
/// The run's pause box, with its quit prompt.
/// </summary>
public class PauseBox : MonoBehaviour
{
    public static PauseBox Instance;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void HideQuitGameBox()
    {
    }
}
