using UnityEngine;

/// <summary>
/// The in-run shield offer.
/// </summary>
public class ProtectShieldBox : MonoBehaviour
{
    public static ProtectShieldBox Instance;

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
}
