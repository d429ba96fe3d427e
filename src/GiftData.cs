/// <summary>
/// The gift boxes' offers: 1 coins, 2 jewels, 3 the in-run shields, 8 the new player's coins.
/// </summary>
public class GiftData : DataTableBase<GiftData>
{
    public string GetTitleName(int id)
    {
        return GetString(id, "TitleName");
    }

    public string GetIconName(int id)
    {
        return GetString(id, "IconName");
    }

    public int GetCount(int id)
    {
        return GetInt(id, "Count");
    }

    public string GetDesc(int id)
    {
        return GetString(id, "Desc");
    }

    public int GetPayId(int id)
    {
        return GetInt(id, "PayId");
    }
}
