/// <summary>
/// How long the run items last, one row per upgrade id ((int)PlayerData.ItemType + 1) * 100 +
/// level.
/// </summary>
public class ItemUpgradeData : DataTableBase<ItemUpgradeData>
{
    /// <summary>
    /// Seconds.
    /// </summary>
    public float GetUseTime(int id)
    {
        return GetFloat(id, "UseTime");
    }
}
