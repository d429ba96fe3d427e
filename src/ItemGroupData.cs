/// <summary>
/// The item groups laid along the road. Ids: 1 the win group, 2 the new-player guide, 3 the filler
/// after a level's groups, 20LL01kk the groups 1..n of level LL in order, 29901kk the endless loop.
/// Items is a list "Name:x:z|...": the ItemPool prefab (an ItemType name), its lane x (-1.8, 0 or
/// 1.8) and its z from the start of the group.
/// </summary>
public class ItemGroupData : DataTableBase<ItemGroupData>
{
    /// <summary>
    /// The number of groups in the set that the id belongs to (asked with the set's first id).
    /// </summary>
    public int GetDifficultyTypeCount(int id)
    {
        return GetInt(id, "Count");
    }

    /// <summary>
    /// A whole number of road pieces (CreateRoadManage.EachRoadLength).
    /// </summary>
    public float GetItemGroupLength(int id)
    {
        return GetFloat(id, "Length");
    }

    public RoadType GetRoadType(int id)
    {
        return (RoadType)System.Enum.Parse(typeof(RoadType), GetString(id, "RoadType"));
    }

    public string GetItemStr(int id)
    {
        return GetString(id, "Items");
    }
}
