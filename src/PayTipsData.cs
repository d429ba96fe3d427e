/// <summary>
/// The hint lines of the pay boxes, one row per PayTipKind.
/// </summary>
public class PayTipsData : DataTableBase<PayTipsData>
{
    public enum PayTipKind
    {
        Shop = 4,
        Strength = 5,
    }

    public string GetContent(int id)
    {
        return GetString(id, "Content");
    }
}
