/// <summary>
/// The awards of the bundles, one per owned item: id = (int)PlayerData.ItemType + 1.
/// </summary>
public class AwardData : DataTableBase<AwardData>
{
    public string GetIcon(int id)
    {
        return GetString(id, "Icon");
    }

    /// <summary>
    /// The PlayerData.ItemType name.
    /// </summary>
    public string GetItemType(int id)
    {
        return GetString(id, "ItemType");
    }
}
