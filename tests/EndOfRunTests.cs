/*
 * Drives runs of the play scene through the host and checks the end of a run, pause and the in-run
 * boxes. StartRun loads a level and waits out the intro. Die empties the HP so the revive box
 * opens, and Lose then gives up so the results follow. Each fact clicks box methods, presses the
 * back key or advances time with Runner, then checks the screen text, GameData and PlayerData. The
 * waits are part of each check: boxes open and close after delays, so an assertion made before a
 * wait sees the earlier state.
 */
using System.Text.RegularExpressions;
using PathologicalGames;
using PayBuild;
using UnityEngine;
using Xunit;

/// <summary>
/// The end of a run, pause and the play scene's boxes, through the host's scene set-up.
/// </summary>
public class EndOfRunTests : EngineTest
{
    /// <summary>
    /// Loads the play scene as the menu leaves a player past the guide, and runs the intro.
    /// </summary>
    static void StartRun(string mode, int level, int hero = 101)
    {
        // The hero defaults to 101, the model the menu facts show a new player owns and selects;
        // 12 seconds lets the intro finish, so every caller begins inside a running level.
        LoadRun(mode, level, false, hero);
        Runner.RunSeconds(12);
    }

    /// <summary>
    /// An obstacle's hit that takes the HP left; the revive box opens a second later.
    /// </summary>
    static void Die()
    {
        // Passing the current HP as the damage brings it to zero whatever it was, e.g. 3 HP less
        // 3.
        GameData.Instance.ReducePlayerHP(GameData.Instance.PlayerHP);
        Runner.RunSeconds(2);
    }

    /// <summary>
    /// Dies, then takes the revive box's give-up button, so the run ends with no revive; the second
    /// after it lets the results boxes open.
    /// </summary>
    static void Lose()
    {
        Die();
        Host.Click("RebornBox", "GiveUpOnClick");
        Runner.RunSeconds(1);
    }

    /// <summary>
    /// Read before and after a run to measure what the results added.
    /// </summary>
    static int Coins()
    {
        return PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
    }

    [Fact]
    public void ReviveRunsOnWithTwoHP()
    {
        StartRun("WuJin", 1);
        Die();
        Assert.NotNull(GameObject.Find("RebornBox"));

        Host.Click("RebornBox", "RebornOnClick");
        Assert.Null(GameObject.Find("RebornBox"));
        // A revive leaves the player at 2 HP.
        Assert.Equal(2f, GameData.Instance.PlayerHP);
        // A score still rising two seconds later shows the run went on rather than staying paused.
        float score = GameData.Instance.ScoreCount;
        Runner.RunSeconds(2);
        Assert.True(GameData.Instance.ScoreCount > score);
    }

    [Fact]
    public void BackKeyOnTheReviveBoxEndsTheRun()
    {
        StartRun("XunBao", 1);
        Die();
        // The back key on the revive box counts as giving up: the box closes and the results show
        // with no wait.
        Host.Execute("key escape");
        Assert.Null(GameObject.Find("RebornBox"));
        Assert.NotNull(GameObject.Find("ScoreBox"));
    }

    [Fact]
    public void ResultsAfterALossAddTheRunsCoinsAndTheMenuButtonLeaves()
    {
        StartRun("XunBao", 1);
        int coins = Coins();
        // Setting the run's coins directly gives a known 40 for the results to show and credit.
        GameData.Instance.CollectCoin = 40;
        Lose();

        string screen = Host.Screen();
        Assert.Contains("ScoreBox/ScoreText: " + (int)GameData.Instance.ScoreCount, screen);
        Assert.Contains("ScoreBox/CoinText: 40", screen);
        // A lost run shows no stars.
        Assert.DoesNotContain("ScoreBox/StarTran", screen);
        Assert.Equal(coins + 40, Coins());
        // After a loss the challenge level stays at 1, so no new level opens.
        Assert.Equal(1, PlayerData.Instance.GetCurrentChallengeLevel());

        Host.Click("ScoreBox", "BackMenuOnClick");
        // The menu button loads the menu scene without a wait.
        Assert.Equal("UIScene", Application.loadedLevelName);
    }

    [Fact]
    public void ALevelWonKeepsItsStarsAndOpensTheNextLevelInTheMenu()
    {
        StartRun("XunBao", 1);
        int coins = Coins();
        // Level 1's goal counts coins: 10, 20 and 30 for the three stars.
        GameData.Instance.CollectCoin = 25;
        MissionState.Instance.Win();
        // For 8.5 seconds after the win the results box is still closed; it shows one second
        // later.
        Runner.RunSeconds(8.5f);
        Assert.Null(GameObject.Find("ScoreBox"));
        Runner.RunSeconds(1);

        string screen = Host.Screen();
        // 25 coins passes star 2's 20 but not star 3's 30, so two stars show and the level keeps
        // state 2.
        Assert.Contains("ScoreBox/StarTran/Star2: star", screen);
        Assert.DoesNotContain("ScoreBox/StarTran/Star3", screen);
        Assert.Contains("ScoreBox/CoinText: 25", screen);
        // The run's coins and the awards of stars 1 and 2.
        Assert.Equal(coins + 25 + 200 + 300, Coins());
        Assert.Equal(2, PlayerData.Instance.GetLevelStarState(1));

        // The star award box must close before the results go on; after it the back key leaves for
        // the menu.
        Host.Click("ShowAward", "CloseOnClick");
        Runner.RunSeconds(1);
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        // The day's sign-in comes first.
        Host.Click("SigninBox", "OnClick");
        Host.Click("SigninBox", "SureButton");
        Runner.RunSeconds(1);
        // Treasure mode, the hero box's start, then the level list is shown.
        Host.Click("MainInterfaceControl", "StartXunbaoModeOnClick");
        Runner.RunSeconds(1);
        Host.Click("ModelBox", "StartGameOnClick");
        Runner.RunSeconds(1);
        string list = Host.Screen();
        // Level 1's two stars show in the list, and exactly one list item carries the challenge_bg
        // background.
        Assert.Equal(2, Regex.Matches(list, @"itemStars/Star\d: star").Count);
        Assert.Single(Regex.Matches(list, "iconBG: challenge_bg"));
    }

    [Fact]
    public void TheStarsAwardsShowOnceAndClosingLetsTheResultsGoOn()
    {
        // A star won before brings no award again.
        PlayerData.Instance.SetLevelStarState(1, 1);
        StartRun("XunBao", 1);
        int magnets = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet);
        // 30 coins reaches all three stars; with star 1 already won, only stars 2 and 3 show their
        // awards.
        GameData.Instance.CollectCoin = 30;
        MissionState.Instance.Win();
        // 9.5 seconds passes the delay before the award box opens.
        Runner.RunSeconds(9.5f);

        string screen = Host.Screen();
        Assert.DoesNotContain("ShowAward/AwardStar1", screen);
        Assert.Contains("ShowAward/AwardStar2/Award1/Icon: magnet", screen);
        Assert.Contains("ShowAward/AwardStar3/Award1/Count: X5", screen);
        // Star 2's award adds one magnet to the player's items.
        Assert.Equal(magnets + 1, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet));
        // The results' buttons stay hidden while the award box is open.
        Assert.Null(GameObject.Find("ScoreBox/ButtonGroup"));

        // The back key closes the award box as its close button would; the results' buttons come a
        // second later.
        Host.Execute("key escape");
        Assert.Null(GameObject.Find("ShowAward"));
        Runner.RunSeconds(1);
        Assert.NotNull(GameObject.Find("ScoreBox/ButtonGroup"));
    }

    [Fact]
    public void TheScoreGiftComesBeforeTheButtons()
    {
        StartRun("XunBao", 2);
        Lose();
        // On level 2 a lost run opens gift box 5 over the results, and the menu button does not
        // get past it: the scene stays the play scene.
        Assert.Contains("DiscountGiftBox/TitleNameSprite: gift_title_5", Host.Screen());
        Host.Click("ScoreBox", "BackMenuOnClick");
        Assert.Equal("PlayGameScene", Application.loadedLevelName);

        Host.Click("GamePayBox", "GetDiscountGfitOnClick");
        // With no paid billing answer the take button leaves the level score gift state at 0.
        Assert.Equal(0, PlayerData.Instance.GetEveryLevelScoreLiBaoSate());
        Host.Click("GamePayBox", "CloseBtOnClick");
        Runner.RunSeconds(1);
        // Once the gift box is closed, the back key reaches the results and leaves for the menu.
        Host.Execute("key escape");
        Assert.Equal("UIScene", Application.loadedLevelName);
    }

    [Fact]
    public void AnEndlessBestShowsTheRecordBoxAndIsKept()
    {
        StartRun("WuJin", 1);
        Lose();
        // The first endless run's score is a best, so the record box shows it before the results.
        int score = (int)GameData.Instance.ScoreCount;
        Assert.Contains("GameRecordBox/BestDistanceText: " + score, Host.Screen());
        Assert.Null(GameObject.Find("ScoreBox"));
        Host.Click("GameRecordBox", "CloseOnClick");
        Assert.NotNull(GameObject.Find("ScoreBox"));
        // After the record box closes, the score is stored as the endless best.
        Assert.Equal(score, PlayerData.Instance.GetWuJinHighestScroe());

        // The same run again reaches the best, not above it: the results come at once.
        Runner.LoadScene("PlayGameScene");
        Runner.RunSeconds(12);
        // The new run reads the stored best into GameData.
        Assert.Equal(score, GameData.Instance.WuJinHighestScore);
        Lose();
        Assert.Null(GameObject.Find("GameRecordBox"));
        Assert.NotNull(GameObject.Find("ScoreBox"));
    }

    [Fact]
    public void BackKeyPausesAndTheCountdownResumes()
    {
        StartRun("WuJin", 1);
        Host.Execute("key escape");
        Assert.NotNull(GameObject.Find("PauseBox"));
        float score = GameData.Instance.ScoreCount;
        // No swipe reaches the run under the box.
        Host.Execute("swipe left");
        Runner.RunSeconds(1);
        // While the pause box is open the score stays where it was.
        Assert.Equal(score, GameData.Instance.ScoreCount);

        // The second back key closes the pause box, but a countdown follows: after 1.5 seconds it
        // shows 2 and the game is still paused, and two seconds later play goes on.
        Host.Execute("key escape");
        Assert.Null(GameObject.Find("PauseBox"));
        Runner.RunSeconds(1.5f);
        Assert.Contains("GameResumeBox/NumberText: 2", Host.Screen());
        Assert.True(GameData.Instance.IsPause);
        Runner.RunSeconds(2);
        Assert.False(GameData.Instance.IsPause);
        Runner.RunSeconds(1);
        Assert.True(GameData.Instance.ScoreCount > score);
    }

    [Fact]
    public void QuitFromThePauseBoxAsksThenLeavesForTheMenu()
    {
        StartRun("WuJin", 1);
        Host.Execute("key escape");
        // Quit opens a confirm box inside the pause box; the back key closes only that box and
        // leaves the pause box open.
        Host.Click("PauseBox", "QuitOnClick");
        Assert.NotNull(GameObject.Find("PauseBox/QuitGameBox"));
        Host.Execute("key escape");
        Assert.Null(GameObject.Find("PauseBox/QuitGameBox"));
        Assert.NotNull(GameObject.Find("PauseBox"));

        Host.Click("PauseBox", "QuitOnClick");
        // Confirming loads the menu scene.
        Host.Click("PauseBox", "SureQuitOnClick");
        Assert.Equal("UIScene", Application.loadedLevelName);
    }

    /// <summary>
    /// A gift item met on the road, as the runner picks it up.
    /// </summary>
    static void PickUp(string item)
    {
        // Spawns the item from the item pool and calls its pick-up directly, then steps one frame
        // so the box the pick-up opens can show.
        PoolManager.Pools["ItemPool"].Spawn(item).GetComponent<ItemBase>().GetItem();
        Runner.Step();
    }

    [Fact]
    public void TheInRunGiftOnLevelOneGivesGiftTwoWithoutBilling()
    {
        // The gift lies on the left lane of level 1's second group.
        StartRun("XunBao", 1);
        int magnets = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet);
        // The left swipe moves the runner into the gift's lane.
        Host.Execute("swipe left");
        // Steps at most 600 frames, stopping as soon as the gift box appears, so the wait ends at
        // the pick-up.
        for (int i = 0; i < 600 && GameObject.Find("GamePayBox") == null; i++)
        {
            Runner.Step();
        }
        // The gift box pauses the run.
        Assert.True(GameData.Instance.IsPause);
        Assert.Contains("DiscountGiftBox/TitleNameSprite: gift_title_2", Host.Screen());

        // On level 1 the gift is granted with no billing: one magnet, shown by an effect that
        // closes after two seconds and unpauses the run.
        Host.Click("GamePayBox", "GetDiscountGfitOnClick");
        Assert.Equal(magnets + 1, PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet));
        Assert.Contains("DiscountGiftEffect/Item1: magnet", Host.Screen());
        Runner.RunSeconds(2);
        Assert.Null(GameObject.Find("DiscountGiftEffect"));
        Assert.False(GameData.Instance.IsPause);
    }

    [Fact]
    public void TheInRunGiftOnLevelThreeAsksBillingAndTheRunResumes()
    {
        StartRun("XunBao", 3);
        int coins = Coins();
        PickUp("GuangZhiKuiZengGift");
        // On level 3 the take button asks for billing; unpaid, the coins stay the same and the box
        // stays open.
        Host.Click("GamePayBox", "GetDiscountGfitOnClick");
        Assert.Equal(coins, Coins());
        Assert.NotNull(GameObject.Find("GamePayBox/DiscountGiftBox"));

        // The log of the back key and a second's wait holds the music resuming as the box closes.
        Assert.Contains("Music: resume", Log("key escape", "wait 1"));
        Assert.Null(GameObject.Find("GamePayBox/DiscountGiftBox"));
        Assert.False(GameData.Instance.IsPause);
    }

    [Fact]
    public void TheShieldOfferAsksBillingAndTheRunGoesOn()
    {
        StartRun("XunBao", 4);
        int shields = PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield);
        PickUp("HuDunGift");
        Assert.True(GameData.Instance.IsPause);
        // The first buy, unpaid, changes nothing and keeps the box open.
        Host.Click("ProtectShieldBox", "BuyOnClick");
        Assert.NotNull(GameObject.Find("ProtectShieldBox"));
        Assert.Equal(shields, PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield));

        PayBuildPayManage.Instance.SetAnswerForTest("Success");
        // With a Success answer the same button adds 3 shields, closes the box and unpauses the
        // run.
        Host.Click("ProtectShieldBox", "BuyOnClick");
        Assert.Equal(shields + 3, PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield));
        Assert.Null(GameObject.Find("ProtectShieldBox"));
        Assert.False(GameData.Instance.IsPause);
    }

    [Fact]
    public void TheHeroViewUpgradesWithJewelsBillingUnpaidAndBackClosesEachBox()
    {
        // The model's last digits follow its level: 401 shows LV.1, and one upgrade makes it 402.
        PlayerData.Instance.UpdateModelState(401);
        StartRun("XunBao", 1, 401);
        Lose();
        Host.Click("ScoreBox", "UpgradeOnClick");
        Runner.RunSeconds(1);
        Assert.Contains("GameUpgradePart/origTitle: 升级前 LV.1", Host.Screen());
        // Attack and protect 10 fill one cell of each "before" bar.
        Assert.NotNull(GameObject.Find("GameUpgradePart/attackOrigFront/Cell1"));
        Assert.Null(GameObject.Find("GameUpgradePart/attackOrigFront/Cell2"));
        Assert.Null(GameObject.Find("GameUpgradePart/protectOrigFront/Cell2"));

        // Level 2 costs 10 jewels of the 100 a new player has.
        Host.Click("GameUpgradePart", "UpgradeOnClick");
        Runner.RunSeconds(1.5f);
        Assert.Equal(402, PlayerData.Instance.GetSelectedModel());
        Assert.Contains("GameMoneyBox/jewelCount: 90", Host.Screen());
        // The one-key full level, confirmed but unpaid, leaves the model at 402.
        Host.Click("GameUpgradePart", "UpgradeToFullLevelOnClick");
        Host.Click("GameUpgradePart/GameOneKeyFullLevelBox", "SecondSureOnClick");
        Assert.Equal(402, PlayerData.Instance.GetSelectedModel());

        Host.Click("GameMoneyBox", "AddJewelOnClick");
        Runner.RunSeconds(1);
        // Each back press closes one box: first the shop, then the hero box with its money bar,
        // and the last one leaves for the menu.
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.Null(GameObject.Find("GameShopBox"));
        Assert.NotNull(GameObject.Find("GameModelBox"));
        Host.Execute("key escape");
        Assert.Null(GameObject.Find("GameModelBox"));
        Assert.Null(GameObject.Find("GameMoneyBox"));
        Host.Execute("key escape");
        Assert.Equal("UIScene", Application.loadedLevelName);
    }
}
