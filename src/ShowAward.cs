using UnityEngine;

/// <summary>
/// The awards of the stars won in a level.
/// </summary>
public class ShowAward : MonoBehaviour
{
    public static ShowAward Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Hide()
    {
    }
}
