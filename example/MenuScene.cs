using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu scene "UIScene", as its scene file holds it: the UI and dialog cameras, the dim
/// backdrop, UIController, LoadingPage and every menu box, each named by its class, with the
/// children, lists and colliders the code looks up; the prefabs the boxes load from Resources and
/// the heroes' model pool. Boxes that their Show brings in start hidden.
/// </summary>
public static class MenuScene
{
    public static void SetUp()
    {
        Build.ModelPool();
        Prefabs();

        // Touches start on the dialog layer, where the sign-in is, until the main menu's buttons come
        // in.
        Transform ui = Build.Object("UICamera", null).transform;
        ui.gameObject.layer = 5;
        ui.gameObject.AddComponent<EventLayerController>().CurEventLayer = EventLayer.Dialog;
        ui.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(4096);
        Transform dialog = Build.Object("DialogCamera", null).transform;
        dialog.gameObject.layer = 12;
        dialog.gameObject.AddComponent<DialogCameraLayerControl>();
        dialog.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(4096);
        // The backdrop starts clear; the boxes fade it in behind them.
        Build.Add<tk2dSprite>("BlackBGControl", ui).color = new Color(1, 1, 1, 0);
        ui.FindChild("BlackBGControl").gameObject.AddComponent<BlackBGControl>();
        Build.Add<LoadingPage>("LoadingPage", null);
        UIController controller = Build.Add<UIController>("UIController", null);

        controller.quitGameBox = Box<QuitGameBoxControl>(ui, false);
        Sprite(controller.quitGameBox, "QuitGameBox");

        // The buttons wait off screen, where Hide leaves them, until ShowButton brings them in.
        MainInterfaceControl main = Box<MainInterfaceControl>(ui, true);
        main.QuitGameBox = controller.quitGameBox.transform;
        Build.FillInspectorFields(main.gameObject);
        Sprite(main.StartGame, "StartGame").transform.localPosition = new Vector3(0, -600, 0);
        Sprite(main.SettingBt, "SettingBt").transform.localPosition = new Vector3(380, 350, 0);
        Sprite(main.NewActivityBt, "NewActivityBt").transform.localPosition = new Vector3(-365, -320, 0);
        Sprite(main.ActivityCenterBt, "ActivityCenterBt").transform.localPosition = new Vector3(365, -312, 0);
        Sprite(main.InterfaceCover, "InterfaceCover");
        controller.mainInterface = main;

        SigninBox signin = Box<SigninBox>(dialog, true);
        Build.FillInspectorFields(signin.gameObject);
        Under(signin.signinItemParent, signin.itemParent, signin.signinBt, signin.ContinuouItem, signin.continuouDaySprite, signin.progressSignin);
        Under(signin.awardTran, signin.awardItemParent);
        signin.signinItemParent.gameObject.SetActive(false);
        signin.awardTran.gameObject.SetActive(false);
        controller.signinBox = signin;

        controller.modelBox = HeroBox(ui);
        controller.duplicateBox = Box<DuplicateBoxManage>(ui, false);
        Build.FillInspectorFields(controller.duplicateBox.gameObject);
        Build.Add<tk2dSprite>("Hand", controller.duplicateBox.finger).SetSprite("finger");
        controller.levelInfoBox = LevelInfoBox(ui);
        controller.strngthBox = Box<StrengthBoxManage>(ui, false);
        controller.shopBox = Box<ShopManage>(ui, false);
        MoneyBox money = Box<MoneyBox>(ui, true);
        Build.FillInspectorFields(money.gameObject);
        Under(money.Body, money.goldenCount, money.jewelCount);
        // The gift popup keeps its Instance for the boxes that open it, then hides.
        controller.giftBox = Box<GiftBox>(ui, true);
        controller.giftBox.gameObject.layer = 13;
        Build.FillInspectorFields(controller.giftBox.gameObject);

        controller.turnplateBox = Box<TurnplateControl>(ui, false);
        Build.FillInspectorFields(controller.turnplateBox.gameObject);
        controller.turnplateBox.TurnplateLattice.gameObject.AddComponent<tk2dSprite>().SetSprite("turnplate_lattice");
        Transform award = controller.turnplateBox.Award;
        IconCount(award);
        Build.Add<TextMesh>("AwardText", award);
        Build.Object("zhongjiang", award);
        Build.Object("jiangli", award);

        NewTurnplateBoxControl wheel = controller.newTurnplateBox = Box<NewTurnplateBoxControl>(ui, false);
        Build.FillInspectorFields(wheel.gameObject);
        wheel.TurnplateAwardTran.gameObject.AddComponent<tk2dSprite>();
        wheel.AwardCount.gameObject.AddComponent<tk2dTextMesh>();
        for (int i = 0; i < 14; i++)
        {
            Build.Add<tk2dSprite>("Sprite" + i, wheel.FlashPointTran);
        }
        Sprite(wheel, "NewTurnplateBox");
        Under(wheel.TurnplateAwardTran, wheel.AwardCount);
        foreach (Component hidden in new Component[] { wheel.TurnplateAwardTran, wheel.ZhongJiang, wheel.ShengLi })
        {
            hidden.gameObject.SetActive(false);
        }

        controller.keyConversionBox = Box<KeyConversionControl>(ui, false);
        Build.Add<tk2dUITextInput>("TextInput", controller.keyConversionBox.transform);
        Sprite(controller.keyConversionBox, "KeyConversionBox");
        controller.systemAwardBox = Box<SystemAwardBoxControl>(ui, false);
        Sprite(controller.systemAwardBox, "SystemAwardBox");
        controller.supperGiftBagBox = Box<SupperGiftBagBoxControl>(ui, false);
        // Active for its Awake, which hides it; its buttons open the boxes that close back to it.
        controller.activityCenterBox = Box<ActivityCenterControl>(ui, true);
        Sprite(controller.activityCenterBox, "ActivityCenterBox");
        foreach (string button in new[] { "TurnplateBt", "NewTurnplateBt", "KeyConversionBt", "SystemAwardBt", "ConversionCenterBt" })
        {
            Build.Add<tk2dSprite>(button, controller.activityCenterBox.transform).SetSprite(button);
        }
        // Active for its Awake, which hides it.
        controller.aoteJiazhuBox = Box<AoteJiaZhuBoxControl>(ui, true);
        Build.FillInspectorFields(controller.aoteJiazhuBox.gameObject);
        controller.conversionCenterBox = Box<ConversionCenterControl>(ui, false);
        Build.FillInspectorFields(controller.conversionCenterBox.gameObject);
        controller.accessGiftBagBox = Box<AccessGiftBagBoxControl>(ui, false);
        Build.FillInspectorFields(controller.accessGiftBagBox.gameObject);
        foreach (UIBoxBase box in new UIBoxBase[] { controller.strngthBox, controller.shopBox, controller.supperGiftBagBox })
        {
            Build.FillInspectorFields(box.gameObject);
        }
    }

    /// <summary>
    /// The hero box: the carousel with its card (ModelInfo), page dots, summon dialog and the
    /// upgrade panel with its one-key full level dialog; the stat bars hold eight cells each, hidden
    /// until the bar turns them on.
    /// </summary>
    static ModelBox HeroBox(Transform ui)
    {
        ModelBox box = Box<ModelBox>(ui, false);
        UpgradePart upgrade = Build.Add<UpgradePart>("UpgradePart", box.transform);
        upgrade.gameObject.SetActive(false);
        upgrade.oneKeyFullLevelBox = Box<OneKeyFullLevelBox>(upgrade.transform, false);
        upgrade.oneKeyFullLevelBox.gameObject.layer = 12;
        box.upgradePart = upgrade.gameObject;
        box.modelInfoTran = Build.Object("modelInfoTran", box.transform).transform;
        box.modelInfo = upgrade.modelInfo = Build.Add<ModelInfo>("ModelInfo", box.modelInfoTran);
        box.modelInfo.upgradePart = upgrade;
        box.aotemanZaohuan = Box<AotemanZaohuan>(box.transform, false).transform;
        box.aotemanZaohuan.gameObject.layer = 12;
        // The carousel's full-screen slide area.
        Build.Object("SlideArea", box.transform);
        box.pagePoint = Build.Add<PagePoint>("PagePoint", box.transform);
        box.pagePoint.pointList = new List<tk2dSprite>();
        for (int i = 1; i <= 5; i++)
        {
            box.pagePoint.pointList.Add(Build.Add<tk2dSprite>("Point" + i, box.pagePoint.transform));
        }
        // The upgrade panel's parts that it turns on and off are those the hero box slides in.
        box.updatePartUpdate = (upgrade.upgradeBtObj = Build.Object("upgradeBtObj", upgrade.transform)).transform;
        box.updatePartFullLevel = (upgrade.upgradeFullLevel = Build.Object("upgradeFullLevel", upgrade.transform)).transform;
        box.updatePartAttribute = (upgrade.upgradeAttribute = Build.Object("upgradeAttribute", upgrade.transform)).transform;
        box.updatePartManji = (upgrade.ManjiObj = Build.Object("ManjiObj", upgrade.transform)).transform;
        Build.FillInspectorFields(box.gameObject);
        Sprite(box.aoteJiazhu, "aoteJiazhu");
        Sprite(box.conversionCenter, "conversionCenter");
        Under(box.selectPart.transform, box.modelInfoTran, box.conversionCenter, box.selectBottomPart, box.aoteJiazhu, box.newplayerGift, box.pageChangeLeft, box.pageChangeRight);
        // The page dots slide with the bottom part, under the carousel.
        Under(box.selectBottomPart, box.pagePoint);
        Under(box.newplayerGift, box.newplayerGiftText);
        // Init moves the upgrade button's parent into place. The button holds its label and cost,
        // the one-key button its hint, the attributes the titles and bars.
        Under(box.updatePartUpdate, upgrade.upgradeText, upgrade.upgradeTips, upgrade.upgradeTypeSprite, upgrade.moneySprite, upgrade.upgradeCountText);
        Under(box.updatePartFullLevel, upgrade.FullLevelPersentText);
        Under(box.updatePartAttribute, upgrade.origTitle, upgrade.upgradeTitle, upgrade.OrigAdditionText, upgrade.UpgradeAdditionText,
            upgrade.hpOrigFront, upgrade.attackOrigFront, upgrade.protectOrigFront, upgrade.hpUpgradeFront, upgrade.attackUpgradeFront, upgrade.protectUpgradeFront);
        ModelInfo card = box.modelInfo;
        Under(card.UpgradeBtObj.transform, card.upgradeText, card.upgradeTips, card.upgradeTypeSprite, card.upgradeCountText);
        Sprite(upgrade.ManjiObj.transform, "manji");
        Sprite(card.ManjiObj.transform, "manji");
        foreach (Transform front in new[] { card.hpFront, card.attackFront, card.protectFront,
            upgrade.hpOrigFront, upgrade.attackOrigFront, upgrade.protectOrigFront,
            upgrade.hpUpgradeFront, upgrade.attackUpgradeFront, upgrade.protectUpgradeFront })
        {
            for (int i = 1; i <= 8; i++)
            {
                tk2dSprite cell = Build.Add<tk2dSprite>("Cell" + i, front);
                cell.SetSprite("cell");
                cell.gameObject.SetActive(false);
            }
        }
        return box;
    }

    /// <summary>
    /// The level briefing: the goal's three stars with their counts, six drop icons, and per star
    /// its award button and up to three awards.
    /// </summary>
    static LevelInfoBoxControl LevelInfoBox(Transform ui)
    {
        LevelInfoBoxControl box = Box<LevelInfoBoxControl>(ui, false);
        Build.FillInspectorFields(box.gameObject);
        box.DiaoluoGOList = new List<Transform>();
        for (int i = 1; i <= 6; i++)
        {
            box.DiaoluoGOList.Add(Build.Add<tk2dSprite>("Diaoluo" + i, box.transform).transform);
        }
        box.AwardGOList = Build.AwardStars(box.transform);
        for (int i = 1; i <= 3; i++)
        {
            Transform star = Build.Child(box.Target, "Star" + i);
            Sprite(star, "star");
            Build.Add<tk2dTextMesh>("Count", star);
            Build.Object("GetButton", box.AwardGOList[i - 1]);
        }
        return box;
    }

    /// <summary>
    /// The prefabs the menu boxes load with Resources.Load("UIScene/...").
    /// </summary>
    static void Prefabs()
    {
        Runner.RegisterResource("UIScene/ShopItem", Build.ShopItem("ShopItem", 5));
        // A claimed day shows its check mark.
        Sprite(Prefab<SigninItem>("SignInItem").isSigninTran, "signined");
        Prefab<AwardItem>("AwardItem");
        Prefab<SuperGiftItem>("SuperGiftItem").HintText.gameObject.AddComponent<TextMesh>();
        IconCount(Prefab<TurnplateAwardItem>("TurnplateAwardItem").transform);
        Prefab<AoteJiazhuItem>("AoteJiazhuItem");

        // An exchange row: both icons with their counts, and the progress bar's front.
        ConversionItem conversion = Prefab<ConversionItem>("ConversionItem");
        Build.Add<tk2dTextMesh>("Count", conversion.TargetIcon.transform);
        Build.Add<tk2dTextMesh>("Count", conversion.MaterialIcon.transform);
        ProgressBar bar = conversion.ProgressBar.AddComponent<ProgressBar>();
        Build.FillInspectorFields(bar.gameObject);
        bar.Front.SetSprite("progress_front");

        // A gift bag row, with room for four gifts.
        GiftBagItem bag = Prefab<GiftBagItem>("GiftBagItem");
        for (int j = 1; j <= 4; j++)
        {
            Transform gift = Build.Object("Gift" + j, bag.transform).transform;
            Build.Add<tk2dTextMesh>("Count", gift);
            Build.Add<tk2dSprite>("Icon", gift);
            Build.Object("BG", gift.FindChild("Icon"));
            bag.GiftList.Add(gift);
        }

        // A level row: its stars, and the button whose collider the row's state turns on, holding
        // the locked, current and cleared marks.
        DuplicateItem row = Prefab<DuplicateItem>("DuplicateItem");
        row.itemIcon.gameObject.AddComponent<tk2dSprite>();
        for (int i = 1; i <= 3; i++)
        {
            Build.Add<tk2dSprite>("Star" + i, row.itemStars).SetSprite("star");
        }
        Transform button = Build.Object("ChallengeBt", row.transform).transform;
        button.gameObject.AddComponent<BoxCollider>();
        button.gameObject.AddComponent<DuplicateClick>().duplicateItemScript = row;
        row.itemChallenge = new[] { Build.Object("Locked", button), Build.Object("Challenge", button), Build.Object("Cleared", button) };
    }

    /// <summary>
    /// A prefab registered under "UIScene/name", on the UI layer, with its placeholders filled.
    /// </summary>
    static T Prefab<T>(string name) where T : Component
    {
        T item = Build.Add<T>(name, null);
        item.gameObject.layer = 5;
        Build.FillInspectorFields(item.gameObject);
        Runner.RegisterResource("UIScene/" + name, item.gameObject);
        return item;
    }

    /// <summary>
    /// A box object named by its class, shown or hidden at the start.
    /// </summary>
    static T Box<T>(Transform parent, bool active) where T : Component
    {
        T box = Build.Add<T>(typeof(T).Name, parent);
        box.gameObject.SetActive(active);
        return box;
    }

    /// <summary>
    /// A sprite of that name on the object (a name from the atlas; nothing is drawn).
    /// </summary>
    static tk2dSprite Sprite(Component on, string spriteName)
    {
        tk2dSprite sprite = on.gameObject.AddComponent<tk2dSprite>();
        sprite.SetSprite(spriteName);
        return sprite;
    }

    /// <summary>
    /// An award icon as the prize wheel shows it: Icon, its Count, and the count's "X".
    /// </summary>
    static void IconCount(Transform parent)
    {
        Build.Add<tk2dSprite>("Icon", parent);
        Build.Add<tk2dTextMesh>("Count", parent.FindChild("Icon"));
        Build.Child(parent, "Icon/Count/X");
    }

    static void Under(Transform parent, params Component[] children)
    {
        foreach (Component child in children)
        {
            child.transform.SetParent(parent, false);
        }
    }
}
