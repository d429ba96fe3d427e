/*
 * Loads a treasure run and, after 9.5 seconds, checks that the mission panel sits at y 150 (to one
 * decimal place), that its goal and zero count show, and that the HUD is up.
 */
using UnityEngine;
using Xunit;

public class PlaySceneTests : EngineTest
{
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
