using UnityEngine;

/// <summary>
/// The hero bundle box: every hero not owned, for one payment.
/// </summary>
public class AoteJiaZhuBoxControl : UIBoxBase
{
    public static AoteJiaZhuBoxControl Instance;

    /// <summary>
    /// Set right after the bundle is bought, while its sound plays.
    /// </summary>
    [HideInInspector]
    public bool isAoteJiaZhu;

    void Awake()
    {
        Instance = this;
    }
}
