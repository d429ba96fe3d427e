using PathologicalGames;
using UnityEngine;
using Xunit;

public class DataTests : EngineTest
{
    [Fact]
    public void PlayerDataCountsOutliveAReadOfPlayerPrefs()
    {
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 250);
        PlayerData.Instance.ReduceItemNum("Jewel", 30);
        PlayerData.Instance.UpdateModelState(203);
        int coins = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);

        Runner.Reset();

        Assert.Equal(coins, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(70, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel));
        Assert.Contains(203, PlayerData.Instance.GetModelState());
    }

    [Fact]
    public void GameDataCountersReachTheLevelGoal()
    {
        // Level 1's goal counts coins: 10, 20 and 30 for the three stars.
        PlayerData.Instance.SetGameMode("XunBao");
        PlayerData.Instance.SetSelectedLevel(1);
        GameObject icon = new GameObject("UIMissionIcon");
        icon.AddComponent<UIMissinAnim>();
        Runner.FillInspectorFields(icon);
        PoolManager.Pools.Create("ItemPool").AddPrefab(icon.transform);
        Runner.MakePrefab(icon);
        ShowMission banner = new GameObject("ShowMission").AddComponent<ShowMission>();
        Runner.FillInspectorFields(banner.gameObject);
        MissionState state = new GameObject("MissionState").AddComponent<MissionState>();
        Runner.FillInspectorFields(state.gameObject);
        for (int i = 1; i <= 3; i++)
        {
            Transform star = new GameObject("Star" + i).transform;
            star.parent = state.TargetTran;
            new GameObject("Count").AddComponent<tk2dTextMesh>().transform.parent = star;
            new GameObject("Icon").transform.parent = star;
        }
        Runner.FillInspectorFields(state.gameObject);
        Runner.Step();
        banner.Init();
        SingletonBase<MissionCheckManager>.Instance.Init();
        state.Init();

        for (int i = 0; i < 25; i++)
        {
            GameData.Instance.CollectCoin += 1;
        }
        Runner.RunSeconds(1);

        Assert.Equal("X25", state.CurMissionCount.text);
        Assert.Equal(2, state.MissionAlreadyGet);
        Assert.True(state.TargetTran.FindChild("Star2").FindChild("Icon").gameObject.activeSelf);
        Assert.False(state.TargetTran.FindChild("Star3").FindChild("Icon").gameObject.activeSelf);
    }
}
