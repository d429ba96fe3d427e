/// <summary>
/// The level goals; each id is also its MissionCheckManager.CheckType value.
/// </summary>
public class MissionData : DataTableBase<MissionData>
{
    /// <summary>
    /// The MissionCheckManager.CheckType value that counts towards the goal.
    /// </summary>
    public int GetCheckType(int id)
    {
        return GetInt(id, "CheckType");
    }

    public string GetMissionIcon(int id)
    {
        return GetString(id, "MissionIcon");
    }
}
