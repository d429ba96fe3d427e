using UnityEngine;

/// <summary>
/// The exchange box, one ConversionItem row per ConversionCenterData row.
/// </summary>
public class ConversionCenterControl : UIBoxBase
{
    public static ConversionCenterControl Instance;

    /// <summary>
    /// Set when the box was opened from the activity centre, to go back there.
    /// </summary>
    [HideInInspector]
    public bool BackCenter;

    void Awake()
    {
        Instance = this;
    }
}
