/// <summary>
/// The daily sign-in rewards: ids 1..7 the days, then the SigninRewardType rows (Normal the coins
/// of a new streak, First/Second/Third the 3-, 5- and 7-day bonuses). Each row lists its rewards,
/// split by '|'; a type is (int)PlayerData.ItemType + 1.
/// </summary>
public class SigninRewardData : DataTableBase<SigninRewardData>
{
    public enum SigninRewardType
    {
        Normal = 8,
        First = 9,
        Second = 10,
        Third = 11,
    }

    public string[] GetIconName(int id)
    {
        return GetStrings(id, "IconName");
    }

    public int[] GetSigninRewardCount(int id)
    {
        return GetInts(id, "RewardCount");
    }

    public int[] GetSigninRewardType(int id)
    {
        return GetInts(id, "RewardType");
    }
}
