using UnityEngine;

/// <summary>
/// The in-run shield offer.
/// </summary>
public class ProtectShieldBox : MonoBehaviour
{
    public static ProtectShieldBox Instance;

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
}
