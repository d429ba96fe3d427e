using System.Reflection;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The run's jobs, from the play scene as the menu leaves it. Returning players run the endless
/// loop 29901kk (groups from z 30, 90 long) or a level's groups 20LL01kk, at 23 a second.
/// </summary>
public class RunTests : EngineTest
{
    /// <summary>
    /// Both are read on each use rather than kept, so they follow whatever instance the singleton
    /// holds when the check runs.
    /// </summary>
    static PlayerController Player { get { return PlayerController.Instance; } }
    static GameData Data { get { return GameData.Instance; } }

    /// <summary>
    /// Loads the run and steps until the runner runs.
    /// </summary>
    static void Run(string mode, int level = 1, bool newPlayer = false, int hero = 101)
    {
        LoadRun(mode, level, newPlayer, hero);
        // LoadRun only loads the scene; stepping until isStartRun means the tests' swipes and z
        // targets start from a running runner.
        Until(() => Data.isStartRun);
    }

    static void Until(System.Func<bool> done)
    {
        // The 6000-step bound turns a condition that never comes true into a failed assertion
        // instead of a hung test; if the condition already holds, no frame is stepped.
        for (int i = 0; i < 6000 && !done(); i++)
        {
            Runner.Step();
        }
        // This extra call is what fails the test when the loop ends on the bound.
        Assert.True(done());
    }

    static void RunTo(float z)
    {
        // The target is a lower bound: the player can be past z by up to one frame's run when this
        // returns.
        Until(() => Player.transform.position.z >= z);
    }

    [Fact]
    public void SwipesChangeLaneJumpAndRoll()
    {
        Run("WuJin");
        Host.Execute("swipe left");
        Runner.RunSeconds(0.5f);
        // Lanes are at -1.8, 0 and 1.8, compared to one decimal place; one left swipe from the
        // middle lands at -1.8.
        Assert.Equal(-1.8f, Player.transform.position.x, 1);
        Host.Execute("swipe right");
        Host.Execute("swipe right");
        Runner.RunSeconds(0.5f);
        // Two right swipes go from -1.8 through 0 to 1.8 within the half second.
        Assert.Equal(1.8f, Player.transform.position.x, 1);

        Host.Execute("swipe up");
        // No frame is stepped after the swipe, so state and height must change on the swipe
        // itself.
        Assert.Equal(PlayerState.Jump, Data.CurPlayerState);
        Assert.True(Player.transform.position.y > 0.5f);
        Runner.RunSeconds(1);
        Host.Execute("swipe down");
        Assert.Equal(PlayerState.Roll, Data.CurPlayerState);
    }

    [Fact]
    public void RoadStreamsAheadAndGoesBehindWhileTheScoreGrows()
    {
        Run("WuJin");
        Assert.Contains(Object.FindObjectsOfType(typeof(StraightRoad)), road => ((StraightRoad)road).transform.position.z == 30);
        // The first group in the list is the loop's first, 2990101.
        Assert.Equal(2990101, CreateItemGroupManage.Instance.itemGroupList[0].GetComponent<ItemGroup>().itemGroupId);
        float score = Data.ScoreCount;
        // Over 400/60 seconds the score must rise by exactly 100.
        Runner.RunSeconds(400 / 60f);
        float z = Player.transform.position.z;
        Assert.Equal(score + 100, Data.ScoreCount);
        // The HUD hidden and shown again keeps one score handler.
        GameObject hud = UIManager.Instance.playerUI.gameObject;
        hud.SetActive(false);
        hud.SetActive(true);
        // The private event's invocation list shows how many handlers are subscribed; a second one
        // would mean re-enabling the HUD subscribed again.
        System.Delegate handlers = (System.Delegate)typeof(GameData).GetField("ScoreCountEvent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Data);
        Assert.Single(handlers.GetInvocationList());

        Object[] roads = Object.FindObjectsOfType(typeof(StraightRoad));
        // No road may lie more than 60 behind the player, and at least one must lie more than 60
        // ahead.
        Assert.All(roads, road => Assert.True(((StraightRoad)road).transform.position.z + 60 >= z));
        Assert.Contains(roads, road => ((StraightRoad)road).transform.position.z > z + 60);
        ItemGroup first = CreateItemGroupManage.Instance.itemGroupList[0].GetComponent<ItemGroup>();
        // The front of the list is now 2990102, so the group passed first has left the list, while
        // the new first one still ends ahead of the player.
        Assert.Equal(2990102, first.itemGroupId);
        Assert.True(first.transform.position.z + first.itemGroupLength > z);
    }

    [Fact]
    public void PickupsAddCoinsScoreOrEnergyWithTheirTips()
    {
        Run("WuJin", hero: 201);
        RunTo(65);
        Assert.Contains("PlayerUI/CoinCount: 3", Host.Screen());
        // The magnet (z 100) pulls in the side coins.
        RunTo(188);
        Assert.Contains("coinTipsText/coinNumText: +50", Host.Screen());
        Assert.Contains("PlayerUI/CoinCount: 57", Host.Screen());
        RunTo(258);
        Assert.Contains("coinTipsText/coinNumText: +5", Host.Screen());
        // 57 on the HUD plus the +5 tip gives the 62 collected.
        Assert.Equal(62, Data.CollectCoin);
        // A token of another hero than the runner's is score.
        float score = Data.ScoreCount;
        RunTo(372);
        Assert.Contains("scoreTipsText/scoreNumText: +1000", Host.Screen());
        // At least, not exactly, 1000 more, because the run's own score keeps growing meanwhile.
        Assert.True(Data.ScoreCount >= score + 1000);
    }

    [Fact]
    public void PropsOnTheRoadStartTheirEffects()
    {
        Run("WuJin");
        RunTo(102);
        Assert.True(Player.magnetCheck.activeSelf);
        Assert.True(Shown("PlayerUI/MagnetTimeProgress"));
        RunTo(120);
        Assert.Equal(5, Data.CollectCoin);
        RunTo(202);
        // The boost doubles the speed from 23 to 46, and 1.2 seconds later it is back to 23.
        Assert.Equal(46, Data.runSpeed);
        Runner.RunSeconds(1.2f);
        Assert.Equal(23, Data.runSpeed);
        RunTo(288);
        Assert.True(Player.CheckProtectShield());
        RunTo(320);
        Assert.True(Player.transform.position.y > 3);
        RunTo(363);
        Assert.True(Player.IsMustKillong);
        float hp = Data.PlayerHP;
        RunTo(390);
        // The must-kill blast has cleared the obstacles at z 380.
        Assert.Equal(hp, Data.PlayerHP);
        Assert.True(Player.CheckProtectShield());
        // The shield from z 285 lasts its 5 seconds.
        RunTo(402);
        Assert.False(Player.CheckProtectShield());
    }

    [Fact]
    public void HudButtonsStartPropsFromStockOrOpenTheGiftBox()
    {
        Run("WuJin");
        // The run began by raising the one shield the player had.
        Assert.Contains("ShieldItemData/numberText: 0", Host.Screen());
        Host.Click("PlayerUI", "MagnetOnClick");
        Assert.True(Player.magnetCheck.activeSelf);
        Assert.Contains("MagnetItemData/numberText: 0", Host.Screen());
        Host.Click("PlayerUI", "MustKillOnClick");
        Assert.True(Player.IsMustKillong);
        // One click takes the stock of must-kill from what the player had to 0.
        Assert.Equal(0, PlayerData.Instance.GetItemNum(PlayerData.ItemType.MustKill));

        // None left: the coin gift, and closing it goes on with the run.
        Host.Click("PlayerUI", "ShieldOnClick");
        Assert.Contains("GameGiftBox/titleSprite: gift_title_coin", Host.Screen());
        // With no shield left the click opens the gift box and pauses the run; closing it clears
        // the pause.
        Assert.True(Data.IsPause);
        Host.Click("GameGiftBox", "CloseOnClick");
        Assert.False(Data.IsPause);
    }

    [Fact]
    public void HitsTakeHpUnlessShieldedRolledUnderOrKnockedAway()
    {
        Run("WuJin");
        RunTo(82);
        Assert.Equal(3, Data.PlayerHP);
        Assert.False(Player.CheckProtectShield());
        RunTo(131);
        Host.Execute("swipe down");
        RunTo(178);
        Host.Execute("swipe left");
        RunTo(191);
        // The roll went under z 140; the obstacle on the left lane at z 190 hit.
        Assert.Equal(2, Data.PlayerHP);
        Assert.Contains("PlayerUI/HPCount: 2", Host.Screen());
        Runner.RunSeconds(0.2f);
        Assert.True(GameObject.Find("HurtEffect/Left").GetComponent<tk2dSlicedSprite>().color.a > 0);
        float score = Data.ScoreCount;
        int frame = Time.frameCount;
        Host.Execute("swipe right");
        RunTo(232);
        Assert.Equal(2, Data.KillLittleCount);
        Assert.Equal(2, Data.PlayerHP);
        // 10 a knock, beside the 10 of every 40th frame run.
        Assert.Equal(score + 10 * (Time.frameCount / 40 - frame / 40) + 20, Data.ScoreCount);
    }

    [Fact]
    public void ATruckCrossesFromASideLaneAndStandsStillInTheMiddle()
    {
        Run("WuJin");
        SpawnPool pool = PoolManager.Pools["ItemPool"];
        Transform truck = pool.Spawn("TruckObstacle");
        truck.position = new Vector3(-1.8f, 0, Player.transform.position.z + 60);
        // Placed on the left lane, the truck must cross to the right lane, 1.8, within 2 seconds.
        truck.GetComponent<ItemBase>().PlayItemAnimation();
        Runner.RunSeconds(2);
        Assert.Equal(1.8f, truck.position.x, 1);
        // Back in the pool, it is met again in the middle lane.
        pool.Despawn(truck);
        truck = pool.Spawn("TruckObstacle");
        truck.position = new Vector3(0, 0, Player.transform.position.z + 60);
        truck.GetComponent<ItemBase>().PlayItemAnimation();
        Runner.RunSeconds(2);
        // Spawned again from the pool and placed in the middle, it must stay at x 0, so the
        // earlier crossing does not carry over to the reused object.
        Assert.Equal(0, truck.position.x, 1);
    }

    [Fact]
    public void ObstaclesJumpedInTheRunnersLaneCountForTheLevelGoal()
    {
        Run("XunBao", 2);
        RunTo(42);
        Host.Execute("swipe up");
        RunTo(82);
        Host.Execute("swipe up");
        RunTo(100);
        Assert.Equal(2, Data.JumpObstacleCount);
        // The HUD mirrors JumpObstacleCount as "X2"; two jumps light the first star only.
        Assert.Contains("MissionState/CurMissionCount: X2", Host.Screen());
        Assert.True(Shown("MissionState/TargetTran/Star1/Icon"));
        Assert.False(Shown("MissionState/TargetTran/Star2/Icon"));
        // A row across all three lanes at z 135: only the runner's own counts.
        RunTo(128);
        Host.Execute("swipe up");
        RunTo(150);
        Assert.Equal(3, Data.JumpObstacleCount);
    }

    [Fact]
    public void NewPlayerGuideAsksForEachSwipe()
    {
        Run("WuJin", newPlayer: true);
        GameObject guide = NewPlayerGuide.Instance.GuideObj;
        string[] swipes = { "left", "right", "down", "up" };
        // Expected arrow rotations about z, in degrees, paired with swipes by index: left 0, right
        // 180, down 90, up 270.
        float[] arrows = { 0, 180, 90, 270 };
        for (int i = 0; i < 4; i++)
        {
            Until(() => guide.activeSelf);
            Assert.True(Data.IsPause);
            Assert.Equal(Quaternion.Euler(0, 0, arrows[i]), NewPlayerGuide.Instance.arrow.localRotation);
            // A wrong swipe first (up when left is asked, left otherwise) must leave the guide
            // open.
            Host.Execute(i == 0 ? "swipe up" : "swipe left");
            Assert.True(guide.activeSelf);
            Host.Execute("swipe " + swipes[i]);
            // The asked swipe closes the guide and ends the pause in the same call.
            Assert.False(guide.activeSelf);
            Assert.False(Data.IsPause);
            if (i == 0)
            {
                Runner.RunSeconds(0.5f);
                // The first guided swipe, left, also moves the runner to the left lane.
                Assert.Equal(-1.8f, Player.transform.position.x, 1);
            }
        }
        Runner.RunSeconds(1.5f);
        // Finishing all four swipes clears the new-player state, with HP still at the full 3.
        Assert.False(PlayerData.Instance.GetNewPlayerState());
        Assert.Equal(3, Data.PlayerHP);
    }

    [Fact]
    public void FullEnergyMakesTheRunnerGiantForAWhile()
    {
        Run("WuJin");
        RunTo(290);
        // Five little obstacles knocked away.
        Assert.Contains("PlayerUI/EnergyCount: 25%", Host.Screen());
        Until(() => Data.CurPlayerState == PlayerState.Enlarge);
        // The start time is taken on the frame the state first reads Enlarge.
        float start = Time.time;
        Assert.Contains("PlayerUI/EnergyCount: 100%", Host.Screen());
        Runner.RunSeconds(1.2f);
        Transform model = Player.GetComponentInChildren<AnimationManager>().transform;
        // The model is at 0.8 while giant and back to 0.4 afterwards, so enlarging doubles it.
        Assert.Equal(0.8f, model.localScale.x, 2);
        Assert.True(Player.enlargeCheck.activeSelf);
        // Giant speed is 23 × 1.5 = 34.5.
        Assert.Equal(23 * 1.5f, Data.runSpeed);

        Until(() => Data.CurPlayerState != PlayerState.Enlarge);
        // The first second the runner grows, paused.
        Assert.Equal(1 + GameData.EnlargeTime * Data.EnlargeTimeAddPercent, Time.time - start, 1);
        Assert.Equal(0.4f, model.localScale.x, 2);
        Assert.False(Player.enlargeCheck.activeSelf);
        Assert.Contains("PlayerUI/EnergyCount: 0%", Host.Screen());
    }

    [Fact]
    public void LevelGoalCountsAndTheWinComesAfterTheLastGroup()
    {
        Run("XunBao", 1);
        RunTo(290);
        Assert.Contains("MissionState/CurMissionCount: X60", Host.Screen());
        // The ingot took the count from 10 past both other stars at once.
        Assert.True(Shown("MissionState/TargetTran/Star2/Icon"));
        Assert.True(Shown("MissionState/TargetTran/Star3/Icon"));
        Assert.False(Data.isWin);

        Until(() => Data.isWin);
        Assert.True(Player.transform.position.z > 300);
        // The HUD is no longer shown once the win is reached.
        Assert.False(Shown("PlayerUI"));
        Assert.NotNull(Object.FindObjectOfType<WinItem>());
        // The runner stops at the win group's WinItem.
        Runner.RunSeconds(5);
        float z = Player.transform.position.z;
        Runner.RunSeconds(1);
        // Five seconds after the win the runner has stopped: z does not move over one more second.
        Assert.Equal(z, Player.transform.position.z);
    }

    [Fact]
    public void AWinCheckedInASpringJumpComesOnLanding()
    {
        Run("XunBao", 1);
        // The win check comes near z 359, after the last group, with the runner in the air.
        RunTo(355);
        // A spring jump is started by hand at z 355 so that the runner is in the air when the win
        // check comes; the win is then expected only after landing past z 380.
        Player.StartTakeOff(GameData.SpringJumpSpeed, Player.transform.position);
        Until(() => Data.isWin);
        Assert.True(Player.transform.position.z > 380);
    }
}
