using UnityEngine;

/// <summary>
/// The loading screen, present in both scenes: loads a scene and brings in the main menu.
/// </summary>
public class LoadingPage : MonoBehaviour
{
    public static LoadingPage Instance;

    void Awake()
    {
        Instance = this;
    }

    public void LoadScene(string sceneName)
    {
    }

    public void ShowMainInterfaceButton()
    {
    }
}
