/// <summary>
/// The five items of the super gift bag, ids 1..5.
/// </summary>
public class SuperGiftBagData : DataTableBase<SuperGiftBagData>
{
    /// <summary>
    /// The PlayerData.ItemType name.
    /// </summary>
    public string GetItemType(int id)
    {
        return GetString(id, "ItemType");
    }

    public int GetGiftCount(int id)
    {
        return GetInt(id, "GiftCount");
    }

    public string GetGiftName(int id)
    {
        return GetString(id, "GiftName");
    }

    public string GetGiftIcon(int id)
    {
        return GetString(id, "GiftIcon");
    }
}
