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
        // Level 4's goal counts little monsters knocked away: 1, 2 and 3 for the three stars.
        Scenes.Register();
        PlayerData.Instance.SetNewPlayerToFalse();
        PlayerData.Instance.SetGameMode("XunBao");
        PlayerData.Instance.SetSelectedLevel(4);
        Runner.LoadScene("PlayGameScene");
        Runner.Step();

        GameData.Instance.KillLittleCount += 1;
        GameData.Instance.KillLittleCount += 1;
        Runner.RunSeconds(1);

        Assert.Equal("X2", MissionState.Instance.CurMissionCount.text);
        Assert.Equal(2, MissionState.Instance.MissionAlreadyGet);
        Assert.Equal(20f, GameData.Instance.ScoreCount);
    }
}
