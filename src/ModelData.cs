/// <summary>
/// The heroes, one row per state id heroId * 100 + level (levels 1..MaxLevel, five rows a hero).
/// Each row's upgrade cost is the price of reaching it; a level-1 row holds the summon price.
/// </summary>
public class ModelData : DataTableBase<ModelData>
{
    public string GetName(int id)
    {
        return GetString(id, "Name");
    }

    public int GetLevel(int id)
    {
        return GetInt(id, "Level");
    }

    public int GetMaxLevel(int id)
    {
        return GetInt(id, "MaxLevel");
    }

    /// <summary>
    /// The hero's prefab in the "ModelPool" pool.
    /// </summary>
    public string GetPrefabName(int id)
    {
        return GetString(id, "PrefabName");
    }

    /// <summary>
    /// Seconds of the opening animation, between 1.2 and 4.
    /// </summary>
    public float GetKaiChangTime(int id)
    {
        return GetFloat(id, "KaiChangTime");
    }

    public string GetAudioName(int id)
    {
        return GetString(id, "AudioName");
    }

    public float GetHP(int id)
    {
        return GetFloat(id, "HP");
    }

    public float GetAttack(int id)
    {
        return GetFloat(id, "Attack");
    }

    public float GetProtect(int id)
    {
        return GetFloat(id, "Protect");
    }

    /// <summary>
    /// The skill as shown to the player.
    /// </summary>
    public string GetSkill(int id)
    {
        return GetString(id, "Skill");
    }

    /// <summary>
    /// The GameData percent the skill raises, e.g. "MagnetUseTimeAddPercent".
    /// </summary>
    public string GetSkillName(int id)
    {
        return GetString(id, "SkillName");
    }

    /// <summary>
    /// The skill's raise as a fraction (0.2 = +20%), 0 for none.
    /// </summary>
    public float GetSkillProportion(int id)
    {
        return GetFloat(id, "SkillProportion");
    }

    /// <summary>
    /// Extra coins as a fraction.
    /// </summary>
    public float GetCoinAddPercent(int id)
    {
        return GetFloat(id, "CoinAddPercent");
    }

    /// <summary>
    /// "Coin" or "Jewel".
    /// </summary>
    public string GetUpgradeType(int id)
    {
        return GetString(id, "UpgradeType");
    }

    public int GetUpgradeCount(int id)
    {
        return GetInt(id, "UpgradeCount");
    }

    public string GetUpgradeTypeSprite(int id)
    {
        return GetString(id, "UpgradeTypeSprite");
    }

    public string GetNameSprite(int id)
    {
        return GetString(id, "NameSprite");
    }

    public string GetPlayerIcon(int id)
    {
        return GetString(id, "PlayerIcon");
    }
}
