using UnityEngine;

/// <summary>
/// A pooled group of items laid along the road, read from ItemGroupData.
/// </summary>
public class ItemGroup : MonoBehaviour
{
    [HideInInspector]
    public int itemGroupId;
    [HideInInspector]
    public float itemGroupLength;
    [HideInInspector]
    public RoadType roadType;

    public void Init(int id)
    {
        itemGroupId = id;
        itemGroupLength = ItemGroupData.Instance.GetItemGroupLength(id);
        roadType = ItemGroupData.Instance.GetRoadType(id);
    }

    /// <summary>
    /// Returns the group's length.
    /// </summary>
    public float Reset()
    {
        return itemGroupLength;
    }
}
