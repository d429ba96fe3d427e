/*
 * Drives the menu scene as a player would. Each fact first sets PlayerData (sign-in history,
 * strength, coins, owned models), starts the menu with StartMenu, then clicks through the boxes
 * and checks UIController's current box, the screen text and PlayerData. Press clicks and then
 * waits a second so a box can open or close before the next check; a bare Host.Click is used where
 * the next step must follow at once. Purchases are expected to fail until SetAnswerForTest sets
 * Success, so paid items are checked both ways.
 */
using System;
using PayBuild;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu's jobs as a player runs them: sign-in, main menu, quit, heroes, levels, strength and
/// the gift popup, through the host's scene set-up.
/// </summary>
public class MenuJobsTests : EngineTest
{
    static PlayerData Data
    {
        get { return PlayerData.Instance; }
    }

    static void Press(string objectName, string method)
    {
        Host.Click(objectName, method);
        Runner.RunSeconds(1);
    }

    static void Shows(string line)
    {
        // Passes when the line appears anywhere in the screen text.
        Assert.Contains(line, Host.Screen());
    }

    static void OpenHeroBox(string mode)
    {
        StartMenu(true);
        // The mode is spliced into the button's method name, so "Xunbao" and "Wujing" call
        // StartXunbaoModeOnClick and StartWujingModeOnClick.
        Press("MainInterfaceControl", "Start" + mode + "ModeOnClick");
    }

    /// <summary>
    /// Last signed in day n at the hour given, before the menu starts.
    /// </summary>
    static void SignedIn(int times, double hoursAgo)
    {
        // Streak length and the last sign-in time are set before the menu reads them, counted back
        // from now.
        Data.SetSignInTimes(times);
        Data.SetLastSignInDate(DateTime.Now.AddHours(-hoursAgo).ToString());
    }

    [Fact]
    public void SignInOnTheNextDayCountsTheStreakAndAddsTheDaysReward()
    {
        SignedIn(1, 30);
        StartMenu(true);
        // Signing in on the next day raises the streak to 2, and day 2's reward is 2 magnets.
        Assert.Equal(2, Data.GetSignInTimes());
        Assert.Equal(2, Data.GetItemNum(PlayerData.ItemType.Magnet));
        // Signed in at once, while the backdrop still fades in: it is gone.
        Assert.Equal(0, GameObject.Find("BlackBGControl").GetComponent<tk2dSprite>().color.a);
        // The start button is already in its shown place.
        Assert.Equal(new Vector3(0, -300, 0), UIController.Instance.mainInterface.StartGame.localPosition);
    }

    [Fact]
    public void StreakBonusesShowAndAStreakBrokenAfterDayThreePaysTheThreeDayBonus()
    {
        SignedIn(3, 50);
        StartMenu(false);
        // The five-day bonus button only shows that bonus; it grants nothing.
        Host.Click("SigninBox", "ContinuouFiveAwardBtn");
        Shows("SigninBox/signinItemParent/continuouDaySprite: 5dayreward");
        Shows("ContinuouItem/AwardItem(Clone)/iconSprite: must_kill");

        Host.Click("SigninBox", "OnClick");
        Host.Click("SigninBox", "SureButton");
        // A streak of 3 broken by 50 hours restarts at 1 when claimed, and the three-day bonus is
        // paid with it.
        Assert.Equal(1, Data.GetSignInTimes());
        Assert.Equal(5700, Data.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(2, Data.GetItemNum(PlayerData.ItemType.ProtectShield));
    }

    [Fact]
    public void MainMenuButtonsSetTheModeAndOpenTheirBoxes()
    {
        OpenHeroBox("Xunbao");
        // The treasure button sets the mode and opens the hero box; the back key returns to the
        // main menu.
        Assert.Equal("XunBao", Data.GetGameMode());
        Assert.Equal(UIBoxType.ModelBox, UIController.Instance.curBoxType);
        Host.Execute("key escape");
        Runner.RunSeconds(1);

        // Each activity button opens its own box, and the back button opens the quit box.
        Press("MainInterfaceControl", "NewActivityBtOnClick");
        Assert.Equal(UIBoxType.SupperGiftBagBox, UIController.Instance.curBoxType);
        Press("MainInterfaceControl", "ActivityCenterBtOnClick");
        Assert.Equal(UIBoxType.ActivityCenterBox, UIController.Instance.curBoxType);
        Press("MainInterfaceControl", "BackBtOnClick");
        Shows("UICamera/QuitGameBoxControl: QuitGameBox");
    }

    [Fact]
    public void ATouchReachesNoButtonUnderTheSignInAndNoLockedLevel()
    {
        StartMenu(false);
        // While the sign-in box is up, the endless button does nothing: the mode stays XunBao and
        // the main menu stays current.
        Press("MainInterfaceControl", "StartWujingModeOnClick");
        Assert.Equal("XunBao", Data.GetGameMode());
        Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);

        Host.Click("SigninBox", "OnClick");
        Host.Click("SigninBox", "SureButton");
        Press("MainInterfaceControl", "StartXunbaoModeOnClick");
        Press("ModelBox", "StartGameOnClick");
        // Level 2's challenge button is locked for a new player, so the level list stays current.
        Press("DuplicateBoxManage/itemParent/DuplicateItem2/ChallengeBt", "Click");
        Assert.Equal(UIBoxType.DuplicateBox, UIController.Instance.curBoxType);
    }

    [Fact]
    public void QuitBoxCancelsOrEndsTheProgram()
    {
        StartMenu(true);
        Press("MainInterfaceControl", "BackBtOnClick");
        // Cancel closes the quit box, and confirming sets Runner.Quit.
        Press("QuitGameBoxControl", "CancleQuitOnClick");
        Assert.Null(GameObject.Find("QuitGameBoxControl"));
        Press("MainInterfaceControl", "BackBtOnClick");
        Host.Click("QuitGameBoxControl", "SureQuitOnClick");
        Assert.True(Runner.Quit);
    }

    [Fact]
    public void HeroBoxBrowsesTheHeroesAndStartsOnlyAnOwnedOne()
    {
        OpenHeroBox("Xunbao");
        Shows("PagePoint/Point1: page_point_on");
        // The right button and a left swipe go forward one page each; a right swipe and the left
        // button go back to page 1.
        Press("ModelBox", "RightBtnOnClick");
        Shows("ModelInfo/nameText: WuChang");
        Shows("PagePoint/Point2: page_point_on");
        Host.Swipe("left");
        Shows("ModelInfo/nameText: NuZhong");
        Shows("PagePoint/Point3: page_point_on");
        Host.Swipe("right");
        Press("ModelBox", "LeftBtnOnClick");
        Shows("ModelInfo/nameText: SunWuKong");
        // SunWuKong's hp bar fills three cells.
        Shows("ModelInfo/hpFront/Cell3: cell");
        Assert.DoesNotContain("ModelInfo/hpFront/Cell4", Host.Screen());
        Shows("PagePoint/Point1: page_point_on");

        // Left from the first page reaches a hero not owned, whose start opens the summon box
        // instead of the level list.
        Press("ModelBox", "LeftBtnOnClick");
        Press("ModelBox", "StartGameOnClick");
        Shows("AotemanZaohuan/NameSprite: Aoteman_name");
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.Null(GameObject.Find("AotemanZaohuan"));
        Assert.Equal(UIBoxType.ModelBox, UIController.Instance.curBoxType);
        // Back on the owned first hero, start opens the level list with model 101 selected.
        Press("ModelBox", "RightBtnOnClick");
        Press("ModelBox", "StartGameOnClick");
        Assert.Equal(UIBoxType.DuplicateBox, UIController.Instance.curBoxType);
        Assert.Equal(101, Data.GetSelectedModel());
    }

    [Fact]
    public void SummonPaysTheCostOrOpensTheGiftPopup()
    {
        OpenHeroBox("Wujing");
        Press("ModelBox", "RightBtnOnClick");
        Press("ModelBox", "StartGameOnClick");
        // Summoning the second hero spends coins, leaving the new player 2200, and that hero then
        // shows the upgrade button.
        Press("AotemanZaohuan", "ZhaohuanOnClick");
        Assert.Equal(2200, Data.GetItemNum(PlayerData.ItemType.Coin));
        Shows("ModelInfo/UpgradeBtObj/upgradeText: word_upgrade");

        Press("ModelBox", "RightBtnOnClick");
        // Upgrading the next hero with too few coins opens the coin gift popup and changes neither
        // the coins nor the owned models.
        Press("ModelInfo", "UpgradeOnClick");
        Shows("GiftBox/titleSprite: gift_title_coin");
        Assert.Equal(2200, Data.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(new[] { 101, 201 }, Data.GetModelState());
    }

    [Fact]
    public void UpgradePaysALevelShowsTheMaxBadgeAndOneKeyIsUnpaid()
    {
        // Model 103 is level 3: both "before" bars fill three cells, and each upgrade adds one to
        // the number.
        Data.UpdateModelState(103);
        OpenHeroBox("Wujing");
        Press("ModelInfo", "UpgradeOnClick");
        Shows("UpgradePart/upgradeAttribute/attackOrigFront/Cell3: cell");
        Shows("UpgradePart/upgradeAttribute/protectOrigFront/Cell3: cell");
        // The one-key full level, unpaid, leaves the model at 103.
        Press("UpgradePart", "UpgradeToFullLevelOnClick");
        Press("UpgradePart/OneKeyFullLevelBox", "SecondSureOnClick");
        Assert.Equal(new[] { 103 }, Data.GetModelState());

        Press("UpgradePart", "UpgradeOnClick");
        // At 104 the upgrade preview shows level 5.
        Shows("UpgradePart/upgradeAttribute/upgradeTitle: 升级后 LV.5");
        Press("UpgradePart", "UpgradeOnClick");
        Assert.Equal(new[] { 105 }, Data.GetModelState());
        // Two paid upgrades leave 1700 coins; at 105 the max badge shows and the upgrade button is
        // gone.
        Assert.Equal(1700, Data.GetItemNum(PlayerData.ItemType.Coin));
        Shows("UpgradePart/ManjiObj: manji");
        Assert.DoesNotContain("upgradeBtObj", Host.Screen());
    }

    [Fact]
    public void LevelListOpensALevelAndStartsItWithItsStrength()
    {
        Data.SetLevelStarState(1, 2);
        Data.SetCurrentChallengeLevel(2);
        OpenHeroBox("Xunbao");
        Press("ModelBox", "StartGameOnClick");
        Shows("DuplicateItem1/itemStars/Star2: star");
        Assert.DoesNotContain("DuplicateItem1/itemStars/Star3", Host.Screen());
        // Level 1 shows its 2 stars, level 2 the challenge_again_bg background and level 3
        // weikaitong_bg.
        Shows("DuplicateItem2/iconBG: challenge_again_bg");
        Shows("DuplicateItem3/iconBG: weikaitong_bg");

        Press("DuplicateBoxManage/itemParent/DuplicateItem2/ChallengeBt", "Click");
        // Level 2's info box shows its goal, and closing it returns to the list.
        Shows("LevelInfoBoxControl/Desc: 跳过4个障碍");
        Press("LevelInfoBoxControl", "CloseBtOnClick");
        Assert.Equal(UIBoxType.DuplicateBox, UIController.Instance.curBoxType);
        Press("DuplicateBoxManage/itemParent/DuplicateItem1/ChallengeBt", "Click");
        Shows("LevelInfoBoxControl/AwardStar2/Award1/Icon: magnet");
        Host.Click("LevelInfoBoxControl", "StartGameBtOnClick");
        // Strength reads 25 once level 1 has started.
        Assert.Equal(25, Data.GetStrength());
        Assert.Equal("PlayGameScene", Application.loadedLevelName);
    }

    [Fact]
    public void TooLittleStrengthOpensTheStrengthBoxWhichBuysWithCoinsOnly()
    {
        Data.SetStrength(3);
        Data.SetItemNum(PlayerData.ItemType.Coin, 2500);
        OpenHeroBox("Xunbao");
        Press("ModelBox", "StartGameOnClick");
        Press("DuplicateBoxManage/itemParent/DuplicateItem1/ChallengeBt", "Click");
        // With 3 strength the level button opens the strength box instead of the level info.
        Shows("StrengthBoxManage/NomalStrengthText: X 3");

        // One coin buy adds 10 strength for 1800 coins: 2500 down to 700, with both the box and
        // the list showing 13.
        Press("StrengthBoxManage", "BuyStrengthByCoin");
        Shows("StrengthBoxManage/NomalStrengthText: X 13");
        Shows("DuplicateBoxManage/curStrngthText: X 13");
        Assert.Equal(700, Data.GetItemNum(PlayerData.ItemType.Coin));
        // The second coin buy, short of coins, opens the coin gift; the forever buy, unpaid,
        // changes neither strength nor coins.
        Press("StrengthBoxManage", "BuyStrengthByCoin");
        Shows("GiftBox/titleSprite: gift_title_coin");
        Press("GiftBox", "CloseOnClick");
        Press("StrengthBoxManage", "BuyForeverStrength");
        Assert.Equal(13, Data.GetStrength());
        Assert.Equal(700, Data.GetItemNum(PlayerData.ItemType.Coin));
    }

    [Fact]
    public void NewPlayerGiftIsCreditedByTheHeroBoxOnlyWhenPaid()
    {
        OpenHeroBox("Wujing");
        Press("ModelBox", "ShowNewPlayerGiftBox");
        Shows("GiftBox/titleSprite: gift_title_newplayer");
        // Unpaid, the gift leaves the coins at 5200 and the gift unclaimed.
        Press("GiftBox", "GetOnClick");
        Assert.Equal(5200, Data.GetItemNum(PlayerData.ItemType.Coin));
        Assert.False(Data.GetNewPlayerGiftState());

        PayBuildPayManage.Instance.SetAnswerForTest("Success");
        Press("ModelBox", "ShowNewPlayerGiftBox");
        Press("GiftBox", "GetOnClick");
        // Paid, the gift adds 2000 coins (5200 to 7200) and the hero box removes its gift button.
        Assert.Equal(7200, Data.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Null(GameObject.Find("ModelBox/selectPart/newplayerGift"));
    }

    [Fact]
    public void BackKeyStepsBackThroughTheHeroLevelStrengthAndGiftBoxes()
    {
        Data.SetStrength(3);
        Data.SetItemNum(PlayerData.ItemType.Coin, 0);
        OpenHeroBox("Xunbao");
        Press("ModelInfo", "UpgradeOnClick");
        // The back key closes the upgrade part and returns to the hero box on its first hero.
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Shows("ModelInfo/nameText: SunWuKong");
        Assert.Equal(UIBoxType.ModelBox, UIController.Instance.curBoxType);

        Press("ModelBox", "StartGameOnClick");
        Press("DuplicateBoxManage/itemParent/DuplicateItem1/ChallengeBt", "Click");
        // With no coins the coin buy opens the gift popup.
        Press("StrengthBoxManage", "BuyStrengthByCoin");
        // Each back press reveals the box under the one closed: strength, then level list, then
        // hero box, and by then the level list is gone.
        foreach (UIBoxType under in new[] { UIBoxType.StrngthBox, UIBoxType.DuplicateBox, UIBoxType.ModelBox })
        {
            Host.Execute("key escape");
            Runner.RunSeconds(1);
            Assert.Equal(under, UIController.Instance.curBoxType);
        }
        Assert.Null(GameObject.Find("DuplicateBoxManage"));

        Data.SetStrength(30);
        Press("ModelBox", "StartGameOnClick");
        Press("DuplicateBoxManage/itemParent/DuplicateItem1/ChallengeBt", "Click");
        // With enough strength the level button opens the level info box, and the back key closes
        // it to the list.
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.Null(GameObject.Find("LevelInfoBoxControl"));
        Assert.Equal(UIBoxType.DuplicateBox, UIController.Instance.curBoxType);
    }
}
