using UnityEngine;

/// <summary>
/// The offer to revive after death.
/// </summary>
public class RebornBox : MonoBehaviour
{
    public static RebornBox Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Hide()
    {
    }
}
