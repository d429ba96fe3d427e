using UnityEngine;

/// <summary>
/// The play scene's manager.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public PlayerUI playerUI;

    void Awake()
    {
        Instance = this;
    }

    public void ShowRebornBox()
    {
    }

    public void Win()
    {
    }
}
