/// <summary>
/// The shop's six packs, ids 1..6, bought through billing at pay point PayCodeIndex.
/// </summary>
public class ShopData : DataTableBase<ShopData>
{
    /// <summary>
    /// "DoubleCoin", "Coin" or "Jewel".
    /// </summary>
    public string GetBuyType(int id)
    {
        return GetString(id, "BuyType");
    }

    /// <summary>
    /// "Null", "Power", "Coin" or "Jewel".
    /// </summary>
    public string GetGiftType(int id)
    {
        return GetString(id, "GiftType");
    }

    /// <summary>
    /// A count; for DoubleCoin the words before "购买".
    /// </summary>
    public string GetBuyCount(int id)
    {
        return GetString(id, "BuyCount");
    }

    public string GetGiftCount(int id)
    {
        return GetString(id, "GiftCount");
    }

    public string GetBuyIconName(int id)
    {
        return GetString(id, "BuyIconName");
    }

    public string GetGiftIconName(int id)
    {
        return GetString(id, "GiftIconName");
    }

    /// <summary>
    /// "0" for none.
    /// </summary>
    public string GetDiscountText(int id)
    {
        return GetString(id, "DiscountText");
    }

    /// <summary>
    /// Yuan.
    /// </summary>
    public int GetCost(int id)
    {
        return GetInt(id, "Cost");
    }

    public string GetIconSpriteName(int id)
    {
        return GetString(id, "IconSpriteName");
    }

    public int GetPayCodeIndex(int id)
    {
        return GetInt(id, "PayCodeIndex");
    }

    public string GetName(int id)
    {
        return GetString(id, "Name");
    }
}
