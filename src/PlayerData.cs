using UnityEngine;
using System;
using System.Text;

/// <summary>
/// The player's saved state, kept in PlayerPrefs and read back on every call. Nothing is stored
/// for a new player: each getter answers the starting value until the first change.
/// </summary>
public class PlayerData : SingletonBase<PlayerData>
{
    /// <summary>
    /// The items the player owns. The sign-in table stores (int)type + 1, so the order must not
    /// change; the names are the item names the data tables use.
    /// </summary>
    public enum ItemType
    {
        Coin,
        Jewel,
        Magnet,
        ProtectShield,
        MustKill,
        Aircraft,
        Enlarge,
        MultipleCoin,
        JinQiXi,
        HuoQiXi,
        DiQiXi,
        FengQiXi,
        GuangQiXi,
    }

    public delegate void PlayerDataChangeHandler<T>(T value);

    /// <summary>
    /// Raised with the new count whenever the coins change.
    /// </summary>
    public event PlayerDataChangeHandler<int> CoinChangeEvent;
    public event PlayerDataChangeHandler<int> JewelChangeEvent;
    public event PlayerDataChangeHandler<int> StrengthChangeEvent;
    /// <summary>
    /// Raised with the new state id of a hero bought or upgraded.
    /// </summary>
    public event PlayerDataChangeHandler<int> UpdateModelChangeEvent;

    /// <summary>
    /// A new player's items; every other item starts at 0.
    /// </summary>
    private int GetStartItemNum(ItemType type)
    {
        switch (type)
        {
            case ItemType.Coin: return 5000;
            case ItemType.Jewel: return 100;
            case ItemType.Magnet: return 1;
            case ItemType.ProtectShield: return 1;
            case ItemType.MustKill: return 1;
            default: return 0;
        }
    }

    #region 道具

    public int GetItemNum(ItemType type)
    {
        return PlayerPrefs.GetInt("Item_" + type, GetStartItemNum(type));
    }

    public int GetItemNum(string type)
    {
        return GetItemNum(ParseItemType(type));
    }

    public void SetItemNum(ItemType type, int num)
    {
        PlayerPrefs.SetInt("Item_" + type, num);
        if (type == ItemType.Coin && CoinChangeEvent != null)
        {
            CoinChangeEvent(num);
        }
        else if (type == ItemType.Jewel && JewelChangeEvent != null)
        {
            JewelChangeEvent(num);
        }
    }

    public void SetItemNum(string type, int num)
    {
        SetItemNum(ParseItemType(type), num);
    }

    public void AddItemNum(ItemType type, int num)
    {
        SetItemNum(type, GetItemNum(type) + num);
    }

    public void AddItemNum(string type, int num)
    {
        AddItemNum(ParseItemType(type), num);
    }

    /// <summary>
    /// Never below 0.
    /// </summary>
    public void ReduceItemNum(ItemType type, int num)
    {
        int left = GetItemNum(type) - num;
        SetItemNum(type, left < 0 ? 0 : left);
    }

    public void ReduceItemNum(string type, int num)
    {
        ReduceItemNum(ParseItemType(type), num);
    }

    /// <summary>
    /// A name that is no ItemType throws, so a wrong name in a table shows at once.
    /// </summary>
    private ItemType ParseItemType(string type)
    {
        return (ItemType)Enum.Parse(typeof(ItemType), type);
    }

    /// <summary>
    /// The upgrade row of an item in ItemUpgradeData: ((int)type + 1) * 100 + level, level 1 to
    /// start with.
    /// </summary>
    public int GetItemUpgradeId(ItemType type)
    {
        return PlayerPrefs.GetInt("ItemUpgradeId_" + type, ((int)type + 1) * 100 + 1);
    }

    #endregion

    #region 体力

    public int GetStrength()
    {
        return PlayerPrefs.GetInt("Strength", 30);
    }

    public void SetStrength(int strength)
    {
        PlayerPrefs.SetInt("Strength", strength);
        if (StrengthChangeEvent != null)
        {
            StrengthChangeEvent(strength);
        }
    }

    public void AddStrength(int strength)
    {
        SetStrength(GetStrength() + strength);
    }

    /// <summary>
    /// Never below 0.
    /// </summary>
    public void ReduceStrength(int strength)
    {
        int left = GetStrength() - strength;
        SetStrength(left < 0 ? 0 : left);
    }

    public int GetMaxStrenthUserCount()
    {
        return PlayerPrefs.GetInt("MaxStrenthUserCount", 0);
    }

    public void SetMaxStrenthUserCount(int count)
    {
        PlayerPrefs.SetInt("MaxStrenthUserCount", count);
    }

    #endregion

    #region 角色

    /// <summary>
    /// The state ids of the heroes owned, in hero order; a new player owns hero 1 at level 1.
    /// </summary>
    public int[] GetModelState()
    {
        int heroCount = ModelData.Instance.GetDataRow() / 5;
        int ownedCount = 0;
        for (int i = 1; i <= heroCount; i++)
        {
            if (GetModelLevel(i) > 0)
            {
                ownedCount++;
            }
        }
        int[] states = new int[ownedCount];
        for (int i = 1, j = 0; i <= heroCount; i++)
        {
            if (GetModelLevel(i) > 0)
            {
                states[j++] = i * 100 + GetModelLevel(i);
            }
        }
        return states;
    }

    /// <summary>
    /// Stores a hero's new state id (a bought hero at level 1, or a new level); the selected hero
    /// follows its own upgrades.
    /// </summary>
    public void UpdateModelState(int modelId)
    {
        PlayerPrefs.SetInt("ModelLevel_" + modelId / 100, IDTool.GetLevel(modelId));
        if (GetSelectedModel() / 100 == modelId / 100)
        {
            SetSelectedModel(modelId);
        }
        if (UpdateModelChangeEvent != null)
        {
            UpdateModelChangeEvent(modelId);
        }
    }

    private int GetModelLevel(int heroId)
    {
        return PlayerPrefs.GetInt("ModelLevel_" + heroId, heroId == 1 ? 1 : 0);
    }

    public int GetSelectedModel()
    {
        return PlayerPrefs.GetInt("SelectedModel", 101);
    }

    public void SetSelectedModel(int modelId)
    {
        PlayerPrefs.SetInt("SelectedModel", modelId);
    }

    /// <summary>
    /// The share of players said to have this hero at full level, 30..50.
    /// </summary>
    public int GetManJiPercent(int heroId)
    {
        return PlayerPrefs.GetInt("ManJiPercent_" + heroId, 40);
    }

    public void SetManJiPercent(int heroId, int percent)
    {
        PlayerPrefs.SetInt("ManJiPercent_" + heroId, percent);
    }

    #endregion

    #region 关卡

    /// <summary>
    /// "XunBao" (levels) or "WuJin" (endless).
    /// </summary>
    public string GetGameMode()
    {
        return PlayerPrefs.GetString("GameMode", "XunBao");
    }

    public void SetGameMode(string mode)
    {
        PlayerPrefs.SetString("GameMode", mode);
    }

    public bool IsWuJinGameMode()
    {
        return GetGameMode().CompareTo("WuJin") == 0;
    }

    public int GetSelectedLevel()
    {
        return PlayerPrefs.GetInt("SelectedLevel", 1);
    }

    public void SetSelectedLevel(int level)
    {
        PlayerPrefs.SetInt("SelectedLevel", level);
    }

    /// <summary>
    /// The highest level open to play, from 1.
    /// </summary>
    public int GetCurrentChallengeLevel()
    {
        return PlayerPrefs.GetInt("CurrentChallengeLevel", 1);
    }

    public void SetCurrentChallengeLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentChallengeLevel", level);
    }

    /// <summary>
    /// The stars won on each level of LevelData; index 0 is level 1.
    /// </summary>
    public int[] GetLevelStarState()
    {
        int[] stars = new int[LevelData.Instance.GetDataRow()];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = GetLevelStarState(i + 1);
        }
        return stars;
    }

    public int GetLevelStarState(int level)
    {
        return PlayerPrefs.GetInt("LevelStar_" + level, 0);
    }

    /// <summary>
    /// Keeps the best result: fewer stars than before change nothing.
    /// </summary>
    public void SetLevelStarState(int level, int star)
    {
        if (star > GetLevelStarState(level))
        {
            PlayerPrefs.SetInt("LevelStar_" + level, star);
        }
    }

    /// <summary>
    /// The best endless-mode score.
    /// </summary>
    public float GetWuJinHighestScroe()
    {
        return PlayerPrefs.GetInt("WuJinHighestScore", 0);
    }

    public void SetWuJinHighestScroe(float score)
    {
        PlayerPrefs.SetInt("WuJinHighestScore", (int)score);
    }

    #endregion

    #region 签到

    /// <summary>
    /// The last claim's DateTime.ToString(), "" before the first.
    /// </summary>
    public string GetLastSignInDate()
    {
        return PlayerPrefs.GetString("LastSignInDate", "");
    }

    public void SetLastSignInDate(string date)
    {
        PlayerPrefs.SetString("LastSignInDate", date);
    }

    /// <summary>
    /// Days claimed in a row, 0..7.
    /// </summary>
    public int GetSignInTimes()
    {
        return PlayerPrefs.GetInt("SignInTimes", 0);
    }

    public void SetSignInTimes(int times)
    {
        PlayerPrefs.SetInt("SignInTimes", times);
    }

    #endregion

    #region 新手和礼包

    /// <summary>
    /// True until the new-player guide is done.
    /// </summary>
    public bool GetNewPlayerState()
    {
        return PlayerPrefs.GetInt("NewPlayer", 1) == 1;
    }

    public void SetNewPlayerToFalse()
    {
        PlayerPrefs.SetInt("NewPlayer", 0);
    }

    /// <summary>
    /// When true, top-ups open the gift box instead of the shop and payments.
    /// </summary>
    public bool GetGiftPayType()
    {
        return PlayerPrefs.GetInt("GiftPayType", 0) == 1;
    }

    /// <summary>
    /// True once the first-purchase offer is over. The game has no first-purchase box, so a new
    /// player starts with it over and the gift button opens the super gift bag.
    /// </summary>
    public bool GetFirstBuyState()
    {
        return PlayerPrefs.GetInt("FirstBuy", 1) == 1;
    }

    /// <summary>
    /// True once the new-player gift is bought.
    /// </summary>
    public bool GetNewPlayerGiftState()
    {
        return PlayerPrefs.GetInt("NewPlayerGift", 0) == 1;
    }

    public void SetNewPlayerGiftState(bool state)
    {
        PlayerPrefs.SetInt("NewPlayerGift", state ? 1 : 0);
    }

    public bool GetShowOnlineGiftState()
    {
        return PlayerPrefs.GetInt("ShowOnlineGift", 0) == 1;
    }

    public void SetShowOnlineGiftState(bool state)
    {
        PlayerPrefs.SetInt("ShowOnlineGift", state ? 1 : 0);
    }

    /// <summary>
    /// 1 once the forever double coin is bought, else 0; it is added to the coin multiple.
    /// </summary>
    public int GetForeverMultipleCoin()
    {
        return PlayerPrefs.GetInt("ForeverMultipleCoin", 0);
    }

    public void SetForeverMultipleCoin()
    {
        PlayerPrefs.SetInt("ForeverMultipleCoin", 1);
    }

    public int GetDoubleCoinUserCount()
    {
        return PlayerPrefs.GetInt("DoubleCoinUserCount", 0);
    }

    public void SetDoubleCoinUserCount(int count)
    {
        PlayerPrefs.SetInt("DoubleCoinUserCount", count);
    }

    /// <summary>
    /// 1 when the in-run gift of the selected level is bought, else 0. The gift is kept per level:
    /// CheckAndSetEveryLevelLiBaoSate clears it when a run starts on another level.
    /// </summary>
    public int GetEveryLevelLiBaoSate()
    {
        return PlayerPrefs.GetInt("EveryLevelLiBao", 0);
    }

    public void SetEveryLevelLiBaoSate(bool state)
    {
        PlayerPrefs.SetInt("EveryLevelLiBao", state ? 1 : 0);
        PlayerPrefs.SetInt("EveryLevelLiBaoLevel", GetSelectedLevel());
    }

    public void CheckAndSetEveryLevelLiBaoSate()
    {
        if (PlayerPrefs.GetInt("EveryLevelLiBaoLevel", 0) != GetSelectedLevel())
        {
            SetEveryLevelLiBaoSate(false);
        }
    }

    /// <summary>
    /// 1 when the score gift of the selected level is bought, else 0; kept per level as the
    /// in-run gift.
    /// </summary>
    public int GetEveryLevelScoreLiBaoSate()
    {
        return PlayerPrefs.GetInt("EveryLevelScoreLiBao", 0);
    }

    public void SetEveryLevelScoreLiBaoSate(bool state)
    {
        PlayerPrefs.SetInt("EveryLevelScoreLiBao", state ? 1 : 0);
        PlayerPrefs.SetInt("EveryLevelScoreLiBaoLevel", GetSelectedLevel());
    }

    public void CheckAndSetEveryLevelScoreLiBaoSate()
    {
        if (PlayerPrefs.GetInt("EveryLevelScoreLiBaoLevel", 0) != GetSelectedLevel())
        {
            SetEveryLevelScoreLiBaoSate(false);
        }
    }

    /// <summary>
    /// Marks the free level gift (levels 1 and 2) taken.
    /// </summary>
    public void SetGuanqiaLibaoState(bool state)
    {
        PlayerPrefs.SetInt("GuanqiaLibao", state ? 1 : 0);
    }

    #endregion

    public void SaveData()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Logs the saved state on one line.
    /// </summary>
    public void TestDataLog()
    {
        StringBuilder log = new StringBuilder("PlayerData:");
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            log.Append(" " + type + "=" + GetItemNum(type));
        }
        log.Append(" Strength=" + GetStrength());
        log.Append(" Heroes=" + string.Join(",", Array.ConvertAll(GetModelState(), id => id.ToString())));
        log.Append(" SelectedModel=" + GetSelectedModel());
        log.Append(" Mode=" + GetGameMode());
        log.Append(" SelectedLevel=" + GetSelectedLevel());
        log.Append(" ChallengeLevel=" + GetCurrentChallengeLevel());
        log.Append(" Stars=" + string.Join(",", Array.ConvertAll(GetLevelStarState(), s => s.ToString())));
        Debug.Log(log.ToString());
    }
}
