using UnityEngine;

/// <summary>
/// The particles behind a box.
/// </summary>
public class BackgroundEffect : MonoBehaviour
{
    public void ShowPS()
    {
    }
}
