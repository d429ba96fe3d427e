using UnityEngine;

/// <summary>
/// A prop button of the HUD (magnet, shield, must-kill) with its count.
/// </summary>
public class PropItemData : MonoBehaviour
{
    public void SetNumberText(int num)
    {
    }

    /// <summary>
    /// Marks the prop as in use.
    /// </summary>
    public void ShowClippedEffect()
    {
    }
}
