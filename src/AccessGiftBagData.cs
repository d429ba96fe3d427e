/// <summary>
/// The paid gift bags, ids 1..n. GiftStr is "awardId:ItemName:count:icon|..." (PlayerData item
/// names and AwardData ids).
/// </summary>
public class AccessGiftBagData : DataTableBase<AccessGiftBagData>
{
    public string GetGiftBagIcon(int id)
    {
        return GetString(id, "GiftBagIcon");
    }

    /// <summary>
    /// Tenths of the full price (8 = 20% off).
    /// </summary>
    public float GetGiftBagDiscount(int id)
    {
        return GetFloat(id, "GiftBagDiscount");
    }

    /// <summary>
    /// Yuan.
    /// </summary>
    public int GetGiftBagPrice(int id)
    {
        return GetInt(id, "GiftBagPrice");
    }

    public string GetGiftStr(int id)
    {
        return GetString(id, "GiftStr");
    }

    public int GetPayId(int id)
    {
        return GetInt(id, "PayId");
    }
}
