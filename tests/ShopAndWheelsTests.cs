/*
 * Opens menu boxes from the activity centre, the hero box or the money bar, and checks purchases
 * by taking a count of every item with Items before an action and comparing it after. Billing is
 * unpaid until SetAnswerForTest sets Success, so paid items are first checked as refused, with Log
 * showing the pay point asked, then as granted. AwardShown maps a wheel's shown icon back to its
 * award index, so a grant can be checked against TurnplateData.
 */
using System;
using PayBuild;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu's activity centre and its boxes, the exchange, the gift bags, the hero bundle, the
/// shop and the money bar, through the menu scene as the program starts it.
/// </summary>
public class ShopAndWheelsTests : EngineTest
{
    static PlayerData Data { get { return PlayerData.Instance; } }

    /// <summary>
    /// The menu after the first day's sign-in (200 coins), with the box the click opens.
    /// </summary>
    static void Open(string objectName, string method)
    {
        StartMenu(true);
        // The hero box is reached through the endless button and needs two seconds before its
        // buttons are clicked.
        if (objectName == "ModelBox")
        {
            Host.Click("MainInterfaceControl", "StartWujingModeOnClick");
            Runner.RunSeconds(2);
        }
        Host.Click(objectName, method);
        Runner.RunSeconds(1);
    }

    static int[] Items()
    {
        // One count per ItemType in the order Enum.GetValues gives, sorted by value; callers read
        // index 0 as coins and index other items by (int)ItemType.
        return Array.ConvertAll((PlayerData.ItemType[])Enum.GetValues(typeof(PlayerData.ItemType)), Data.GetItemNum);
    }

    /// <summary>
    /// The wheel award whose icon the sprite shows.
    /// </summary>
    static int AwardShown(string path)
    {
        string icon = GameObject.Find(path).GetComponent<tk2dSprite>().CurrentSpriteName;
        int award = 0;
        // Scans award indexes from 0 until TurnplateData's sprite name equals the shown icon, so
        // the first award with that sprite is returned, e.g. an icon matching award 3 gives 3.
        while (TurnplateData.Instance.GetSpriteName(award) != icon)
        {
            award++;
        }
        return award;
    }

    [Fact]
    public void ActivityCentreOpensEachBoxThatClosesBackToItAndBackGoesToTheMenu()
    {
        Open("MainInterfaceControl", "ActivityCenterBtOnClick");
        Assert.Contains("UICamera/ActivityCenterControl: ActivityCenterBox", Host.Screen());
        // Each row holds the activity centre button, the box it opens and that box's close method.
        string[,] boxes = {
            { "TurnplateBtOnClick", "TurnplateControl", "CloseTurnplateBtOnClick" },
            { "NewTurnplateBtOnClick", "NewTurnplateBoxControl", "CloseBtOnClick" },
            { "KeyConversionBtOnClick", "KeyConversionControl", "CloseKeyConversionBoxOnClick" },
            { "SystemAwardBtOnClick", "SystemAwardBoxControl", "CloseSystemAwardBoxOnClick" },
            { "ConversionCenterBtOnClick", "ConversionCenterControl", "CloseBtOnClick" },
        };
        for (int i = 0; i < boxes.GetLength(0); i++)
        {
            // Host.Execute takes the same click as a text line: "click", the object, then the
            // method.
            Host.Execute("click ActivityCenterControl " + boxes[i, 0]);
            Runner.RunSeconds(1);
            Assert.True(Shown(boxes[i, 1]), boxes[i, 1]);
            // While a box is open the activity centre is hidden; closing the box makes the
            // activity centre current again.
            Assert.False(Shown("ActivityCenterControl"));
            Host.Execute("click " + boxes[i, 1] + " " + boxes[i, 2]);
            Runner.RunSeconds(1);
            Assert.False(Shown(boxes[i, 1]), boxes[i, 1]);
            Assert.Equal(UIBoxType.ActivityCenterBox, UIController.Instance.curBoxType);
        }
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.False(Shown("ActivityCenterControl"));
        Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
    }

    [Fact]
    public void OldWheelTakes1000CoinsAndGrantsTheAwardItStopsOnOrAsksBillingWhenShort()
    {
        Open("MainInterfaceControl", "ActivityCenterBtOnClick");
        Host.Click("ActivityCenterControl", "TurnplateBtOnClick");
        // The old wheel lays out 12 awards.
        Assert.Equal(12, GameObject.Find("TurnplateControl/AwardItemContainer").transform.childCount);
        int[] before = Items();
        Host.Click("TurnplateControl", "StartTurnplateBtOnClick");
        // before[0] is the coin count, so a spin takes exactly 1000 coins.
        Assert.Equal(before[0] - 1000, Data.GetItemNum(PlayerData.ItemType.Coin));
        Runner.RunSeconds(30);

        // The award shown is the one added.
        int award = AwardShown("TurnplateControl/Award/Icon");
        Assert.Contains("Award/AwardText: 恭喜获得" + TurnplateData.Instance.GetAwardName(award), Host.Screen());
        // Adding back the 1000 coins spent leaves only the award in the summed change, e.g. an
        // award count of 3 gives Sum(after) + 1000 - Sum(before) = 3.
        Assert.Equal(TurnplateData.Instance.GetAwardCount(award), Sum(Items()) + 1000 - Sum(before));

        // Short of coins: billing is asked, answers unpaid, and nothing spins or changes.
        Data.SetItemNum(PlayerData.ItemType.Coin, 500);
        // Log runs the click and returns what was logged, which holds the pay point asked.
        Assert.Contains("Billing: pay point 2", Log("click TurnplateControl StartTurnplateBtOnClick"));
        Assert.Equal(500, Data.GetItemNum(PlayerData.ItemType.Coin));
    }

    [Fact]
    public void NewWheelTakes1000CoinsTurnsToTheAwardAndGrantsIt()
    {
        Open("MainInterfaceControl", "ActivityCenterBtOnClick");
        Host.Click("ActivityCenterControl", "NewTurnplateBtOnClick");
        int[] before = Items();
        Host.Click("NewTurnplateBoxControl", "TurnplateBtOnClick");
        Assert.Equal(before[0] - 1000, Data.GetItemNum(PlayerData.ItemType.Coin));
        // No leaving mid-spin.
        Host.Execute("key escape");
        // The back key is ignored while the wheel turns.
        Assert.Equal(UIBoxType.NewTurnplateBox, UIController.Instance.curBoxType);
        Runner.RunSeconds(8);

        int award = AwardShown("NewTurnplateBoxControl/TurnplateAwardTran");
        Assert.Contains("TurnplateAwardTran/AwardCount: X" + TurnplateData.Instance.GetAwardCount(award), Host.Screen());
        // The circle stops at 36 degrees per award, modulo 360: award 3 leaves z at 108, within
        // one decimal place.
        Assert.Equal(award * 36 % 360, GameObject.Find("NewTurnplateBoxControl/TurnplateCircleTran").transform.eulerAngles.z, 1);
        Assert.Equal(TurnplateData.Instance.GetAwardCount(award), Sum(Items()) + 1000 - Sum(before));

        Host.Click("NewTurnplateBoxControl", "SureAwardBtOnClick");
        Assert.False(Shown("NewTurnplateBoxControl/TurnplateAwardTran"));
        // Short of coins: the gift popup, and no spin.
        Data.SetItemNum(PlayerData.ItemType.Coin, 999);
        // 999 coins is one short of the spin cost.
        Host.Click("NewTurnplateBoxControl", "TurnplateBtOnClick");
        Runner.RunSeconds(8);
        Assert.Equal(999, Data.GetItemNum(PlayerData.ItemType.Coin));
        Assert.False(Shown("NewTurnplateBoxControl/TurnplateAwardTran"));
    }

    static int Sum(int[] values)
    {
        int sum = 0;
        foreach (int value in values)
        {
            sum += value;
        }
        return sum;
    }

    [Fact]
    public void RedeemCodeBoxLogsTheCodeTyped()
    {
        Open("MainInterfaceControl", "ActivityCenterBtOnClick");
        Host.Click("ActivityCenterControl", "KeyConversionBtOnClick");
        int[] before = Items();
        // The typed code is logged, and no item changes.
        Assert.Contains("Log:  Conversion Key: GIFT2024", Log("text GIFT2024", "click KeyConversionControl SureBtOnClick"));
        Assert.Equal(before, Items());
    }

    [Fact]
    public void ExchangeConvertsWhenThereIsEnoughAndClosesBackToTheHeroBox()
    {
        // The 5 JinQiXi of one magnet, and no HuoQiXi.
        Data.SetItemNum(PlayerData.ItemType.JinQiXi, 5);
        Open("ModelBox", "ConversionCenterOnClick");
        // The list has one item per ConversionCenterData row.
        Assert.Equal(ConversionCenterData.Instance.GetDataRow(), GameObject.Find("ConversionCenterControl/ItemContainer").transform.childCount);
        // The count reads owned, then I, then needed: 5 of 5.
        Assert.Contains("ConversionItem1/MaterialCount: 5I5", Host.Screen());
        Host.Click("ConversionCenterControl/ItemContainer/ConversionItem1", "ConvertBtOnClick");
        Assert.Equal(0, Data.GetItemNum(PlayerData.ItemType.JinQiXi));
        // Five JinQiXi become one magnet, bringing magnets to 2.
        Assert.Equal(2, Data.GetItemNum(PlayerData.ItemType.Magnet));
        Assert.Contains("ConversionItem1/TargetIcon/Count: 2", Host.Screen());
        Assert.Contains("ConversionItem1/MaterialCount: 0I5", Host.Screen());
        // With no material left, the progress bar's width is 0.
        Assert.Equal(0f, GameObject.Find("ConversionItem1/ProgressBar/Front").GetComponent<tk2dSlicedSprite>().dimensions.x);

        Data.SetItemNum(PlayerData.ItemType.HuoQiXi, 4);
        Host.Click("ConversionCenterControl/ItemContainer/ConversionItem2", "ConvertBtOnClick");
        // Four HuoQiXi convert into one shield.
        Assert.Equal(1, Data.GetItemNum(PlayerData.ItemType.ProtectShield));
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Host.Click("ModelBox", "ConversionCenterOnClick");
        // Reopening the box builds the bars again; item 2's bar then measures 160, within one
        // decimal place.
        Assert.Equal(160f, GameObject.Find("ConversionItem2/ProgressBar/Front").GetComponent<tk2dSlicedSprite>().dimensions.x, 1);
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.False(Shown("ConversionCenterControl"));
        Assert.Equal(UIBoxType.ModelBox, UIController.Instance.curBoxType);
    }

    [Fact]
    public void SuperGiftBagTakes88JewelsForItsFiveItemsAndNothingWhenShort()
    {
        Open("MainInterfaceControl", "NewActivityBtOnClick");
        int[] before = Items();
        Host.Click("SupperGiftBagBoxControl", "BuyBtOnClick");
        // The bag costs 88 jewels but holds 20 of its own, a net loss of 68.
        Assert.Equal(before[(int)PlayerData.ItemType.Jewel] - 88 + 20, Data.GetItemNum(PlayerData.ItemType.Jewel));
        Assert.Equal(before[0] + 5000, Data.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(before[(int)PlayerData.ItemType.MustKill] + 3, Data.GetItemNum(PlayerData.ItemType.MustKill));
        Assert.Contains("SuperGiftItem2/HintText: 磁铁X3", Host.Screen());

        before = Items();
        // A second buy, short of jewels, opens the gift box and changes nothing; two back presses
        // close the gift box and then the bag.
        Host.Click("SupperGiftBagBoxControl", "BuyBtOnClick");
        Assert.Equal(before, Items());
        Assert.Equal(UIBoxType.GiftBox, UIController.Instance.curBoxType);
        Host.Execute("key escape");
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.False(Shown("SupperGiftBagBoxControl"));
        Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
    }

    [Fact]
    public void AccessGiftBagsAreListedAndAddNothingUnpaid()
    {
        Open("ModelBox", "ShowAccessGiftBagBox");
        // The list has one item per AccessGiftBagData row.
        Assert.Equal(AccessGiftBagData.Instance.GetDataRow(), GameObject.Find("AccessGiftBagBoxControl/ItemContainer").transform.childCount);
        Assert.Contains("GiftBagItem3/Gift2/Count: 100", Host.Screen());
        int[] before = Items();
        // Unpaid, bag 2 asks for pay point 22 and grants nothing.
        Assert.Contains("Billing: pay point 22", Log("click AccessGiftBagBoxControl/ItemContainer/GiftBagItem2 GetBagBtOnClick"));
        Assert.Equal(before, Items());

        PayBuildPayManage.Instance.SetAnswerForTest("Success");
        Host.Click("AccessGiftBagBoxControl/ItemContainer/GiftBagItem2", "GetBagBtOnClick");
        // Paid, bag 2 adds 10000 coins and 3 MustKill.
        Assert.Equal(before[0] + 10000, Data.GetItemNum(PlayerData.ItemType.Coin));
        Assert.Equal(before[(int)PlayerData.ItemType.MustKill] + 3, Data.GetItemNum(PlayerData.ItemType.MustKill));
        Host.Execute("key escape");
        Assert.Equal(UIBoxType.ModelBox, UIController.Instance.curBoxType);
    }

    [Fact]
    public void HeroBundleListsTheHeroesNotOwnedAndGrantsThemOnlyWhenPaid()
    {
        Open("ModelBox", "ShowAoteJiazhuBox");
        // The owned first hero is left out of the bundle list.
        Assert.False(Shown("AoteJiaZhuBoxControl/ItemContainer/AoteJiazhuItem1"));
        Assert.Contains("AoteJiazhuItem5/Icon: " + ModelData.Instance.GetPlayerIcon(501), Host.Screen());
        // Unpaid, the log records the failure and only one model is owned.
        Assert.Contains("buy aotejiazhu fail", Log("click AoteJiaZhuBoxControl BuyBtOnClick"));
        Assert.Single(Data.GetModelState());

        PayBuildPayManage.Instance.SetAnswerForTest("Success");
        Host.Click("AoteJiaZhuBoxControl", "BuyBtOnClick");
        Runner.RunSeconds(1);
        // Paid, all five heroes are granted and the box closes back to the hero box.
        Assert.Equal(new[] { 101, 201, 301, 401, 501 }, Data.GetModelState());
        Assert.False(Shown("AoteJiaZhuBoxControl"));
        Assert.Equal(UIBoxType.ModelBox, UIController.Instance.curBoxType);
    }

    [Fact]
    public void ShopShowsSixPacksBuysOnlyWhenPaidAndClosesToTheBoxUnder()
    {
        Open("MoneyBox", "AddJewelOnClick");
        Assert.Equal(UIBoxType.ShopBox, UIController.Instance.curBoxType);
        for (int i = 1; i <= 6; i++)
        {
            // Each of the six packs shows its ShopData cost on the buy button.
            Assert.Contains("ItemContainerTran/Item" + i + "/BuyButtonText: " + ShopData.Instance.GetCost(i) + "元", Host.Screen());
        }
        int coins = Data.GetItemNum(PlayerData.ItemType.Coin);
        // Unpaid, pack 2 asks for pay point 2 and the coins do not change.
        Assert.Contains("Billing: pay point 2", Log("click ShopManage/ItemContainerTran/Item2 BuyOnClick"));
        Assert.Equal(coins, Data.GetItemNum(PlayerData.ItemType.Coin));

        PayBuildPayManage.Instance.SetAnswerForTest("Success");
        Host.Click("ShopManage/ItemContainerTran/Item2", "BuyOnClick");
        // Paid, pack 2 adds 11000 coins, and closing the shop returns to the main menu.
        Assert.Equal(coins + 11000, Data.GetItemNum(PlayerData.ItemType.Coin));
        Host.Click("ShopManage", "CloseOnClick");
        Runner.RunSeconds(1);
        Assert.False(Shown("ShopManage"));
        Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
    }

    [Fact]
    public void MoneyBarFollowsEveryChangeAndItsButtonsOpenTheShop()
    {
        Open("MoneyBox", "AddGoldenOnClick");
        Assert.Equal(UIBoxType.ShopBox, UIController.Instance.curBoxType);
        Data.AddItemNum(PlayerData.ItemType.Coin, 1234);
        Data.ReduceItemNum(PlayerData.ItemType.Jewel, 40);
        // Changes made straight through PlayerData reach the money bar within 1.1 seconds, with no
        // click needed.
        Runner.RunSeconds(1.1f);
        Assert.Contains("MoneyBox/Body/goldenCount: " + Data.GetItemNum(PlayerData.ItemType.Coin), Host.Screen());
        Assert.Contains("MoneyBox/Body/jewelCount: " + Data.GetItemNum(PlayerData.ItemType.Jewel), Host.Screen());
    }
}
