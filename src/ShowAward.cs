using UnityEngine;

/// <summary>
/// The awards of the stars won in a level.
/// </summary>
public class ShowAward : MonoBehaviour
{
    public static ShowAward Instance;

    public void Init()
    {
        Instance = this;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
