using UnityEngine;

/// <summary>
/// Lays the road pieces under the item groups.
/// </summary>
public class CreateRoadManage : MonoBehaviour
{
    public static CreateRoadManage Instance;

    /// <summary>
    /// The length of one road piece; item groups are whole pieces long.
    /// </summary>
    public const float EachRoadLength = 30f;

    /// <summary>
    /// The building groups StraightRoad chose last and now.
    /// </summary>
    [HideInInspector]
    public int preIndex;
    [HideInInspector]
    public int randomIndex;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns how many pieces cover the length.
    /// </summary>
    public int CreateRoad(RoadType roadType, float length)
    {
        return Mathf.CeilToInt(length / EachRoadLength);
    }
}
