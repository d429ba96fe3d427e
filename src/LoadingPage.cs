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

    /// <summary>
    /// The scene loads at the end of the frame; this scene's objects go with it.
    /// </summary>
    public void LoadScene(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }

    /// <summary>
    /// Brings in the main menu's buttons, after the sign-in or at the menu scene's start, and turns
    /// touches to them.
    /// </summary>
    public void ShowMainInterfaceButton()
    {
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        UIController.Instance.mainInterface.ShowButton();
    }
}
