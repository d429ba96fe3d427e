/// <summary>
/// The prize wheel's awards, ids 0..n-1, each with a weight; the weights sum to 100.
/// </summary>
public class TurnplateData : DataTableBase<TurnplateData>
{
    public int GetItemCount()
    {
        return GetDataRow();
    }

    /// <summary>
    /// The award's weight out of 100.
    /// </summary>
    public int GetProbability(int id)
    {
        return GetInt(id, "Probability");
    }

    public string GetSpriteName(int id)
    {
        return GetString(id, "SpriteName");
    }

    public int GetAwardCount(int id)
    {
        return GetInt(id, "AwardCount");
    }

    public string GetAwardName(int id)
    {
        return GetString(id, "AwardName");
    }

    /// <summary>
    /// Gives the award to the player.
    /// </summary>
    public void AddAward(int id)
    {
        PlayerData.Instance.AddItemNum(GetString(id, "ItemType"), GetAwardCount(id));
    }
}
