/// <summary>
/// The exchange rows, ids 1..n: MaterialCount of ItemType makes one TargetItemType (PlayerData
/// item names).
/// </summary>
public class ConversionCenterData : DataTableBase<ConversionCenterData>
{
    public string GetItemType(int id)
    {
        return GetString(id, "ItemType");
    }

    public string GetTargetItemType(int id)
    {
        return GetString(id, "TargetItemType");
    }

    public int GetMaterialCount(int id)
    {
        return GetInt(id, "MaterialCount");
    }

    public string GetMaterialIcon(int id)
    {
        return GetString(id, "MaterialIcon");
    }

    public string GetTargetIcon(int id)
    {
        return GetString(id, "TargetIcon");
    }

    public string GetTargetName(int id)
    {
        return GetString(id, "TargetName");
    }
}
