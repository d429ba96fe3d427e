using UnityEngine;

/// <summary>
/// A filling bar.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    /// <summary>
    /// 0 empty, 1 full.
    /// </summary>
    public void SetProgress(float progress)
    {
    }
}
