using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlaySceneTests : EngineTest
{
    /// <summary>
    /// Loads the play scene as the menu leaves the player: hero 101 chosen, in the mode given, the
    /// new-player guide done.
    /// </summary>
    static void LoadRun(string mode)
    {
        Scenes.Register();
        PlayerData.Instance.SetNewPlayerToFalse();
        PlayerData.Instance.SetGameMode(mode);
        PlayerData.Instance.SetSelectedModel(101);
        PlayerData.Instance.SetSelectedLevel(1);
        Runner.LoadScene("PlayGameScene");
    }

    static int ShownScore()
    {
        return int.Parse(Regex.Match(Host.Screen(), @"PlayerUI/ScoreCount: (\d+)").Groups[1].Value);
    }

    [Fact]
    public void EndlessRunStartsAfterTheIntroAndScores()
    {
        LoadRun("WuJin");
        Runner.RunSeconds(1);
        Assert.NotNull(GameObject.Find("GameStartBox"));
        Assert.Null(GameObject.Find("PlayerUI"));

        Runner.RunSeconds(9);
        Assert.Null(GameObject.Find("GameStartBox"));
        int score = ShownScore();
        Runner.RunSeconds(2);
        Assert.True(ShownScore() > score);
    }

    [Fact]
    public void TreasureRunShowsItsGoal()
    {
        LoadRun("XunBao");
        Runner.RunSeconds(9.5f);
        Assert.Equal(150f, GameObject.Find("ShowMission").transform.localPosition.y, 1);
        Assert.Contains("ShowMission/ContentText: 收集金币", Host.Screen());
        Assert.Contains("MissionState/CurMissionCount: X0", Host.Screen());
        Assert.NotNull(GameObject.Find("PlayerUI"));
    }
}
