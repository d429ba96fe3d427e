/// <summary>
/// The levels, one row per level from 1. TargetStr is "icon:textBefore|textAfter:goal"
/// (LevelInfoBox shows textBefore + the third count + textAfter, the run shows goal); TargetCount
/// "n|n|n" the counts of stars 1..3; DiaoluoStr "ItemType=name=sprite|..." the items met on the
/// road; AwardStar1..3 "PlayerData item=name=sprite=count|..." the awards of each star.
/// </summary>
public class LevelData : DataTableBase<LevelData>
{
    public string GetName(int level)
    {
        return GetString(level, "Name");
    }

    /// <summary>
    /// The strength a run of the level takes.
    /// </summary>
    public int GetExpendPower(int level)
    {
        return GetInt(level, "ExpendPower");
    }

    /// <summary>
    /// The level's goal in MissionData; 14 is the time limit.
    /// </summary>
    public int GetMissionId(int level)
    {
        return GetInt(level, "MissionId");
    }

    public string GetLevelTargetStr(int level)
    {
        return GetString(level, "TargetStr");
    }

    /// <summary>
    /// Ascending counts; for the time limit, descending seconds.
    /// </summary>
    public int[] GetLevelTargetCountArr(int level)
    {
        return GetInts(level, "TargetCount");
    }

    public string GetLevelDiaoluoStr(int level)
    {
        return GetString(level, "DiaoluoStr");
    }

    /// <summary>
    /// The awards of star 1..3.
    /// </summary>
    public string GetLevelAwardStarStr(int star, int level)
    {
        return GetString(level, "AwardStar" + star);
    }
}
