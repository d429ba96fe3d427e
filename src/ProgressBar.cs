using UnityEngine;

/// <summary>
/// A filling bar: the front sprite is as wide as the part filled.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public tk2dSlicedSprite Front;

    /// <summary>
    /// The front's width when full.
    /// </summary>
    private float fullWidth = 200f;

    /// <summary>
    /// 0 empty, 1 full; more than enough shows full.
    /// </summary>
    public void SetProgress(float progress)
    {
        Front.dimensions = new Vector2(fullWidth * Mathf.Clamp01(progress), Front.dimensions.y);
    }
}
