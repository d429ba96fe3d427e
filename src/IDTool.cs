/// <summary>
/// Reads hero state ids (heroId * 100 + level, e.g. 302 = hero 3 at level 2) and turns hero stats
/// into bar cells.
/// </summary>
public static class IDTool
{
    /// <summary>
    /// Stat points per bar cell: HP 30 is 3 cells, and a run starts with 3 HP.
    /// </summary>
    private const float PointsPerStep = 10f;

    public static int GetLevel(int id)
    {
        return id % 100;
    }

    /// <summary>
    /// The hero id, 1..5, which is also the ModleKind value.
    /// </summary>
    public static int GetModleKind(int id)
    {
        return id / 100;
    }

    public static int GetHPStep(float hp)
    {
        return GetStep(hp);
    }

    public static int GetAttackStep(float attack)
    {
        return GetStep(attack);
    }

    public static int GetProtectStep(float protect)
    {
        return GetStep(protect);
    }

    /// <summary>
    /// Whole cells, at least 1.
    /// </summary>
    private static int GetStep(float value)
    {
        int step = (int)(value / PointsPerStep);
        return step < 1 ? 1 : step;
    }
}
