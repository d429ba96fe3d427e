using UnityEngine;

/// <summary>
/// The offer to revive after death.
/// </summary>
public class RebornBox : MonoBehaviour
{
    public static RebornBox Instance;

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
