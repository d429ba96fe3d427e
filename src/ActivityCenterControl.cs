using UnityEngine;

/// <summary>
/// The activity centre box; its buttons open the prize wheels, the code box and the system awards.
/// </summary>
public class ActivityCenterControl : UIBoxBase
{
    public static ActivityCenterControl Instance;

    [HideInInspector]
    public bool isFisrtIn;

    void Awake()
    {
        Instance = this;
    }
}
