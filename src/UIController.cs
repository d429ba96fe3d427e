using UnityEngine;

/// <summary>
/// The menu scene's manager: shows and hides the boxes by UIBoxType.
/// </summary>
public class UIController : MonoBehaviour
{
    public static UIController Instance;

    [HideInInspector]
    public UIBoxType curBoxType;

    public ShopManage shopBox;

    void Awake()
    {
        Instance = this;
    }

    public void Show(UIBoxType boxType)
    {
    }

    public void Hide(UIBoxType boxType)
    {
    }
}
