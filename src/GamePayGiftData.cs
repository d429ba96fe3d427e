/// <summary>
/// The run's paid bundles, ids 0..5 (1 the forever double coin, 2 the free level gift, 3 the
/// level gift, 5 the score gift). GiftStr is "awardId=count|..." with 1, 3 or 5 AwardData ids.
/// </summary>
public class GamePayGiftData : DataTableBase<GamePayGiftData>
{
    public string GetPrice(int id)
    {
        return GetString(id, "Price");
    }

    public string GetBuyButtonName(int id)
    {
        return GetString(id, "BuyButtonName");
    }

    public string GetTitleSpriteName(int id)
    {
        return GetString(id, "TitleSpriteName");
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
