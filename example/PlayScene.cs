using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// The set-up of "PlayGameScene", as its scene file holds it: the cameras and the run's managers,
/// the runner with its checks, the HUD, every box of the scene (hidden until shown) and the pools.
/// UIManager starts them.
/// </summary>
public static class PlayScene
{
    public static void SetUp()
    {
        Build.ModelPool();
        ItemPool();
        SpawnPool roads = PoolManager.Pools.Create("RoadPool");
        for (int i = 1; i <= 36; i++)
        {
            if (i <= 2 || i >= 28)
            {
                roads.AddPrefab(Build.Prefab(Build.Object("BuildingGroup_" + i, null)).transform);
            }
        }
        roads.AddPrefab(Build.Prefab(Build.Add<StraightRoad>("StraightRoad", null).gameObject).transform);
        TipPool();
        Runner.RegisterResource("UIScene/GameShopItem", Build.ShopItem("GameShopItem", 15));

        // The UI camera routes touches (GameEventLayerController) and is the tk2d camera that
        // GameModelBox finds by name; the dialog camera holds the boxes and the dim backdrop. Touches
        // start on the UI layer.
        Transform uiCamera = Build.Add<tk2dCamera>("UICamera", null).transform;
        uiCamera.gameObject.layer = 5;
        uiCamera.gameObject.AddComponent<GameEventLayerController>();
        uiCamera.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(32);
        Transform dialogCamera = Build.Add<tk2dUICamera>("DialogCamera", null).transform;
        dialogCamera.gameObject.layer = 12;
        dialogCamera.GetComponent<tk2dUICamera>().AssignRaycastLayerMask(0);
        tk2dSprite backdrop = Build.Add<tk2dSprite>("BlackBGGameScene", dialogCamera);
        backdrop.color = new Color(1, 1, 1, 0);
        backdrop.gameObject.AddComponent<BlackBGGameScene>();

        Part<LoadingPage>(null, true);
        Part<GameData>(null, true);
        // The main camera rides behind the runner on its rig.
        Transform mainCamera = Part<CameraFollow>(Part<CameraController>(null, true).transform, true).transform;
        mainCamera.localPosition = new Vector3(0, 3, -6);
        Part<CreateItemGroupManage>(null, true);
        Part<CreateRoadManage>(null, true);
        Part<TipPoolManager>(null, true);
        Part<CollectEffectManager>(null, true);
        Part<MissionPromptCheckManager>(null, true);
        Player();

        UIManager ui = Build.Add<UIManager>("UIManager", null);
        ui.playerUI = HUD(uiCamera);
        HurtEffect hurt = Build.Add<HurtEffect>("HurtEffect", uiCamera);
        Build.Add<tk2dSlicedSprite>("Left", hurt.transform).color = new Color(1, 0, 0, 0);
        Build.Add<tk2dSlicedSprite>("Right", hurt.transform).color = new Color(1, 0, 0, 0);
        ui.showMission = Part<ShowMission>(uiCamera, true);
        ui.missionState = Build.Add<MissionState>("MissionState", uiCamera);
        ui.missionState.TargetTran = Build.Object("TargetTran", ui.missionState.transform).transform;
        ui.missionState.Star1Tran = Star(ui.missionState.TargetTran, 1);
        ui.missionState.Star2Tran = Star(ui.missionState.TargetTran, 2);
        ui.missionState.Star3Tran = Star(ui.missionState.TargetTran, 3);
        Build.FillInspectorFields(ui.missionState.gameObject);
        ui.gameBackClickManage = Part<GameBackClickManage>(null, true);
        // The guide takes its swipes on the run's UI layer, through its full-screen slide area.
        ui.newPlayerGuide = Build.Add<NewPlayerGuide>("NewPlayerGuide", dialogCamera);
        ui.newPlayerGuide.gameObject.layer = 5;
        ui.newPlayerGuide.GuideObj = Build.Object("GuideObj", ui.newPlayerGuide.transform);
        Build.Object("SlideArea", ui.newPlayerGuide.GuideObj.transform);
        ui.newPlayerGuide.arrow = GuideSprite("arrow", ui.newPlayerGuide.GuideObj.transform);
        ui.newPlayerGuide.hand = GuideSprite("hand", ui.newPlayerGuide.GuideObj.transform);
        ui.newPlayerGuide.GuideObj.SetActive(false);

        ui.gameStartBox = Part<GameStartBox>(dialogCamera, false);
        ui.gameResumeBox = Part<GameResumeBox>(dialogCamera, true);
        ui.gameResumeBox.NumberText.gameObject.SetActive(false);
        ui.pauseBox = Part<PauseBox>(dialogCamera, false);
        Sprite(ui.pauseBox.gameObject, "PauseBox");
        Sprite(ui.pauseBox.QuitGameBox, "QuitGameBox");
        ui.rebornBox = Part<RebornBox>(dialogCamera, false);
        Sprite(ui.rebornBox.gameObject, "RebornBox");
        ui.scoreBox = ResultBox(dialogCamera);
        ui.showAward = AwardBox(dialogCamera);
        ui.gameRecordBox = Part<GameRecordBox>(dialogCamera, false);
        ui.gamePayBox = PayBox(dialogCamera);
        ui.protectShieldBox = Part<ProtectShieldBox>(dialogCamera, false);
        // Each box on the layer that its Show asks for: the money bar comes with the hero view.
        ui.gameGiftBox = Part<GameGiftBox>(dialogCamera, false);
        ui.gameGiftBox.gameObject.layer = 15;
        ui.gameMoneyBox = Part<GameMoneyBox>(dialogCamera, false);
        ui.gameMoneyBox.gameObject.layer = 14;
        ui.gameShopBox = Part<GameShopBox>(dialogCamera, false);
        ui.gameShopBox.gameObject.layer = 15;
        ui.gameModelBox = ModelBox(dialogCamera);
    }

    /// <summary>
    /// An object named by its class, carrying T with its blank placeholders.
    /// </summary>
    static T Part<T>(Transform parent, bool active) where T : Component
    {
        T part = Build.Add<T>(typeof(T).Name, parent);
        Build.FillInspectorFields(part.gameObject);
        part.gameObject.SetActive(active);
        return part;
    }

    /// <summary>
    /// The runner: its body for the trigger physics (standing on the ground), swipes on, and the
    /// checks that ride with it, ItemTypeCheck behind and ItemAnimationCheck ahead.
    /// </summary>
    static void Player()
    {
        PlayerController player = Build.Add<PlayerController>("Player", null);
        player.tag = "Player";
        player.touchInput = true;
        player.GetComponent<CharacterController>().center = new Vector3(0, 1, 0);
        player.magnetCheck = Check<MagnetCheck>(player, new Vector3(0, 1, 2), new Vector3(6, 2, 10), false);
        player.newPlayerGuideCheck = Check<NewPlayerGuideCheck>(player, new Vector3(0, 1, 8), new Vector3(5, 2, 1), true);
        player.enlargeCheck = Check<EnlargeCheck>(player, new Vector3(0, 1, 0), new Vector3(6, 4, 2), false);
        player.reduceHideItem = Build.Object("reduceHideItem", player.transform);
        Build.Trigger(player.reduceHideItem, new Vector3(6, 4, 10)).center = new Vector3(0, 1, 4);
        Build.Add<ParticleSystem>("ParticleSystem", player.reduceHideItem.transform);
        player.reduceHideItem.SetActive(false);
        player.protectShield = Build.Object("protectShield", player.transform);
        player.protectShield.SetActive(false);
        Check<ItemGroupCheck>(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1), true);
        // As wide as the runner's lane, and tall enough to meet what the runner has just jumped over.
        Check<ItemTypeCheck>(player, new Vector3(0, 0, -3), new Vector3(1.8f, 6, 1), true);
        Check<ItemAnimationCheck>(player, new Vector3(0, 1, 30), new Vector3(6, 2, 1), true);
        Build.FillInspectorFields(player.gameObject);
    }

    /// <summary>
    /// The guide's arrow or hand, a sprite named after it.
    /// </summary>
    static Transform GuideSprite(string name, Transform parent)
    {
        tk2dSprite sprite = Build.Add<tk2dSprite>(name, parent);
        sprite.SetSprite("guide_" + name);
        return sprite.transform;
    }

    static GameObject Check<T>(PlayerController player, Vector3 position, Vector3 size, bool active) where T : Component
    {
        GameObject check = Build.Add<T>(typeof(T).Name, player.transform).gameObject;
        check.transform.localPosition = position;
        Build.Trigger(check, size);
        check.SetActive(active);
        return check;
    }

    /// <summary>
    /// The HUD, hidden until the intro ends: the score with its record badge, the prop buttons and
    /// the timed bars.
    /// </summary>
    static PlayerUI HUD(Transform parent)
    {
        PlayerUI hud = Build.Add<PlayerUI>("PlayerUI", parent);
        hud.MagnetTimeProgress = Progress("MagnetTimeProgress", "progress_magnet", hud.transform);
        hud.ProtectOnceTimeProgress = Progress("ProtectOnceTimeProgress", "progress_shield", hud.transform);
        hud.MagnetItemData = PropButton("MagnetItemData", PlayerData.ItemType.Magnet, hud.transform);
        hud.ShieldItemData = PropButton("ShieldItemData", PlayerData.ItemType.ProtectShield, hud.transform);
        hud.MustKillItemData = PropButton("MustKillItemData", PlayerData.ItemType.MustKill, hud.transform);
        ScoreCount score = Build.Add<tk2dTextMesh>("ScoreCount", hud.transform).gameObject.AddComponent<ScoreCount>();
        tk2dSprite record = Build.Add<tk2dSprite>("MaxScoreIcon", score.transform);
        record.SetSprite("max_score");
        score.MaxScoreIcon = record.gameObject;
        Build.FillInspectorFields(hud.gameObject);
        hud.MagnetTimeProgress.gameObject.SetActive(false);
        hud.ProtectOnceTimeProgress.gameObject.SetActive(false);
        score.MaxScoreIcon.SetActive(false);
        hud.gameObject.SetActive(false);
        return hud;
    }

    /// <summary>
    /// A timed bar of the HUD: its front sprite, clipped as the time runs out.
    /// </summary>
    static UIProgress Progress(string name, string sprite, Transform parent)
    {
        UIProgress bar = Build.Add<UIProgress>(name, parent);
        bar.front = Build.Add<tk2dClippedSprite>("front", bar.transform);
        bar.front.SetSprite(sprite);
        return bar;
    }

    /// <summary>
    /// A prop button of the HUD: its count and the shade that sweeps off it when the prop starts.
    /// </summary>
    static PropItemData PropButton(string name, PlayerData.ItemType type, Transform parent)
    {
        PropItemData button = Build.Add<PropItemData>(name, parent);
        button.itemType = type;
        Build.FillInspectorFields(button.gameObject);
        button.clippedSprite.SetSprite("prop_clipped");
        button.clippedSprite.gameObject.SetActive(false);
        return button;
    }

    /// <summary>
    /// A star of the goal tracker: its threshold text and its icon.
    /// </summary>
    static Transform Star(Transform target, int index)
    {
        Transform star = Build.Child(target, "Star" + index);
        Build.Add<tk2dSprite>("Icon", star).SetSprite("star");
        Build.Add<tk2dTextMesh>("Count", star);
        return star;
    }

    /// <summary>
    /// "TipPool": the pickup effect that shows a tip, the "+n" tip (each number riding on its
    /// label) and the charge particle.
    /// </summary>
    static void TipPool()
    {
        SpawnPool pool = PoolManager.Pools.Create("TipPool");
        TipItemData tip = Build.Add<TipItemData>("TipItem", null);
        Build.FillInspectorFields(tip.gameObject);
        tip.coinNumText.transform.SetParent(tip.coinTipsText.transform, false);
        tip.energyNumText.transform.SetParent(tip.energyTipsText.transform, false);
        tip.scoreNumText.transform.SetParent(tip.scoreTipsText.transform, false);
        pool.AddPrefab(Build.Prefab(tip.gameObject).transform);
        pool.AddPrefab(Build.Prefab(Build.Add<ItemParticle>("ItemParticle", null).gameObject).transform);
        pool.AddPrefab(Build.Prefab(Build.Add<ParticleSystem>("ChongNengBlue", null).gameObject).transform);
    }

    /// <summary>
    /// The gift box: the discount box with its title, price, buy button and five item slots, which
    /// go when it hides, and the effect that repeats the slots when a gift is bought (beside the
    /// box, which hides first).
    /// </summary>
    static GamePayBox PayBox(Transform parent)
    {
        GamePayBox box = Build.Add<GamePayBox>("GamePayBox", parent);
        box.DiscountGiftBox = Build.Object("DiscountGiftBox", box.transform);
        box.GiftItem = Build.Object("GiftItem", box.DiscountGiftBox.transform).transform;
        box.TitleNameSprite = Build.Add<tk2dSprite>("TitleNameSprite", box.DiscountGiftBox.transform);
        box.DiscountGiftHintText = Build.Add<EasyFontTextMesh>("DiscountGiftHintText", box.DiscountGiftBox.transform);
        box.BuyButtonSprite = Build.Add<tk2dSprite>("BuyButtonSprite", box.DiscountGiftBox.transform);
        box.discountGiftEffect = Build.Add<DiscountGiftEffect>("DiscountGiftEffect", box.transform);
        foreach (Transform slots in new[] { box.GiftItem, box.discountGiftEffect.transform })
        {
            for (int i = 1; i <= 5; i++)
            {
                Build.Add<tk2dTextMesh>("Count", Build.Add<tk2dSprite>("Item" + i, slots).transform);
            }
        }
        Build.FillInspectorFields(box.gameObject);
        box.discountGiftEffect.gameObject.SetActive(false);
        box.gameObject.SetActive(false);
        return box;
    }

    /// <summary>
    /// A sprite of that name on the object (a name from the atlas; nothing is drawn).
    /// </summary>
    static void Sprite(GameObject on, string spriteName)
    {
        on.AddComponent<tk2dSprite>().SetSprite(spriteName);
    }

    /// <summary>
    /// The results: the three stars and the buttons, a sprite each.
    /// </summary>
    static ScoreBox ResultBox(Transform parent)
    {
        ScoreBox box = Part<ScoreBox>(parent, false);
        for (int i = 1; i <= 3; i++)
        {
            Sprite(Build.Object("Star" + i, box.StarTran), "star");
        }
        Sprite(Build.Object("BackMenuButton", box.ButtonGroup.transform), "BackMenuButton");
        Sprite(Build.Object("UpgradeButton", box.ButtonGroup.transform), "UpgradeButton");
        return box;
    }

    /// <summary>
    /// The star awards: a row a star, each with three slots of an icon and its count.
    /// </summary>
    static ShowAward AwardBox(Transform parent)
    {
        ShowAward box = Part<ShowAward>(parent, false);
        box.AwardGOList = Build.AwardStars(box.transform);
        return box;
    }

    /// <summary>
    /// The hero box with its upgrade panel, on the third dialog layer, its one-key dialog on the
    /// fourth: each stat bar is five cells and a last child, and the full-level badge is a sprite.
    /// </summary>
    static GameModelBox ModelBox(Transform parent)
    {
        GameModelBox box = Build.Add<GameModelBox>("GameModelBox", parent);
        box.gameObject.layer = 14;
        GameUpgradePart part = Build.Add<GameUpgradePart>("GameUpgradePart", box.transform);
        box.upgradePart = part;
        part.gameOneKeyFullLevelBox = Build.Add<GameOneKeyFullLevelBox>("GameOneKeyFullLevelBox", part.transform);
        part.gameOneKeyFullLevelBox.gameObject.layer = 15;
        Build.FillInspectorFields(box.gameObject);
        part.ManjiObj.AddComponent<tk2dSprite>();
        foreach (Transform bar in new[] { part.hpOrigFront, part.attackOrigFront, part.protectOrigFront, part.hpUpgradeFront, part.attackUpgradeFront, part.protectUpgradeFront })
        {
            for (int i = 1; i <= 6; i++)
            {
                Build.Add<tk2dSprite>("Cell" + i, bar);
            }
        }
        part.gameOneKeyFullLevelBox.gameObject.SetActive(false);
        box.gameObject.SetActive(false);
        return box;
    }

    /// <summary>
    /// "ItemPool": the item group (its enter and leave colliders, which ItemGroupCheck meets), a
    /// prefab for each run item, named as ItemGroupData names it, the must-kill blast and the UI
    /// pieces that fly over the HUD.
    /// </summary>
    static void ItemPool()
    {
        SpawnPool pool = PoolManager.Pools.Create("ItemPool");
        ItemGroup group = Build.Add<ItemGroup>("ItemGroup", null);
        group.enterCollider = Edge(group, "EnterItemGroupCollider");
        group.leaveCollider = Edge(group, "LeaveItemGroupCollider");
        pool.AddPrefab(Build.Prefab(group.gameObject).transform);
        foreach (ItemType type in System.Enum.GetValues(typeof(ItemType)))
        {
            pool.AddPrefab(Build.Prefab(Item(type)).transform);
        }
        MustKillCheck skill = Build.Add<MustKillCheck>("MustKillSkill", null);
        for (int i = 1; i <= 5; i++)
        {
            Build.Add<ParticleSystem>("MustKill" + i, skill.transform).gameObject.SetActive(false);
        }
        Build.Trigger(skill.gameObject, new Vector3(6, 4, 4));
        skill.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        pool.AddPrefab(Build.Prefab(skill.gameObject).transform);
        GameObject coin = Build.Add<CollectEffect>("UICoin", null).gameObject;
        coin.AddComponent<tk2dSprite>().SetSprite("golden");
        pool.AddPrefab(Build.Prefab(coin).transform);
        pool.AddPrefab(Build.Prefab(Build.Add<UIMissinAnim>("UIMissionIcon", null).gameObject).transform);
        pool.AddPrefab(Build.Prefab(Build.Object("UpArrow", null)).transform);
        pool.AddPrefab(Build.Prefab(Build.Object("DownArrow", null)).transform);
    }

    static Transform Edge(ItemGroup group, string tag)
    {
        GameObject edge = Build.Object(tag, group.transform);
        edge.tag = tag;
        // High enough for a runner thrown up by a spring.
        Build.Trigger(edge, new Vector3(10, 20, 1));
        return edge.transform;
    }

    /// <summary>
    /// A run item: tagged "Item" with its trigger, its ItemBase class and the children its code
    /// finds. Only coins, red packets, ingots and tokens come to the magnet; obstacles cost 1 HP.
    /// </summary>
    static GameObject Item(ItemType type)
    {
        GameObject go = Build.Object(type.ToString(), null);
        go.tag = "Item";
        // The runner jumps over the low ones (a jump rises about 1.2).
        bool low = type == ItemType.JumpObstacle || type == ItemType.RollAndJump;
        Build.Trigger(go, new Vector3(1.5f, low ? 0.6f : 2, 1)).center = new Vector3(0, low ? 0.3f : 1, 0);
        ItemBase item;
        switch (type)
        {
            case ItemType.Coin:
                Animated(go);
                item = go.AddComponent<Coin>();
                break;
            case ItemType.HongBao:
            case ItemType.YuanBao:
                item = go.AddComponent<NewAddCoinItem>();
                ((NewAddCoinItem)item).anim = Animated(Build.Object("Model", go.transform));
                break;
            case ItemType.AoteJieZi:
            case ItemType.AoteWangGuan:
            case ItemType.AoteYanJing:
            case ItemType.AoteHuiZhang:
                item = go.AddComponent<NewAddEnlagerItem>();
                break;
            case ItemType.Magnet:
                Animated(Build.Object("Model", go.transform));
                item = go.AddComponent<Magnet>();
                break;
            case ItemType.Mustkill:
                Animated(Build.Object("Model", go.transform));
                item = go.AddComponent<Mustkill>();
                break;
            case ItemType.ProtectShield:
                item = go.AddComponent<ProtectShield>();
                break;
            case ItemType.SpeedUp:
                item = go.AddComponent<SpeedUp>();
                break;
            case ItemType.Spring:
                item = go.AddComponent<Spring>();
                break;
            case ItemType.GuangZhiKuiZengGift:
                item = go.AddComponent<NewGuangZhiKuiZengGift>();
                break;
            case ItemType.HuDunGift:
                item = go.AddComponent<NewHuDunGift>();
                break;
            case ItemType.WinItem:
                item = go.AddComponent<WinItem>();
                break;
            case ItemType.RollObstacle:
            case ItemType.RollAndJump:
                item = go.AddComponent<RollObstacle>();
                break;
            case ItemType.TruckObstacle:
                item = go.AddComponent<TruckObstacle>();
                break;
            case ItemType.SuperMonster:
                // Child 0 is the monster that plays its attack; the trigger before it meets the runner.
                Animated(Build.Object("Model", go.transform));
                GameObject wave = Build.Add<SuperMonstorTriggle>("SuperMonstorTriggle", go.transform).gameObject;
                wave.transform.localPosition = new Vector3(0, 1, -10);
                Build.Trigger(wave, new Vector3(6, 2, 1));
                item = go.AddComponent<SuperMonstor>();
                break;
            case ItemType.TollStation:
                Animated(go);
                go.AddComponent<TollStationAnim>();
                item = go.AddComponent<ObstacleBase>();
                break;
            default:
                item = go.AddComponent<ObstacleBase>();
                break;
        }
        if (type == ItemType.Magnet || type == ItemType.Mustkill || type == ItemType.SpeedUp || type == ItemType.Spring)
        {
            Build.Add<ParticleSystem>("ParticleSystem", go.transform);
        }
        item.itemType = type;
        if (item is PropsBase)
        {
            ((PropsBase)item).isCanBeAbsorb = item is Coin || item is NewAddCoinItem || item is NewAddEnlagerItem;
        }
        else
        {
            ((ObstacleBase)item).reducePlayerHP = 1;
            ((ObstacleBase)item).isCanAttack = type == ItemType.LittleObstacle;
        }
        return go;
    }

    /// <summary>
    /// An Animation on the object with the model's one clip, "Take 001", as its default clip: the
    /// clip its script plays, held at its end.
    /// </summary>
    static Animation Animated(GameObject go)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = "Take 001";
        clip.wrapMode = WrapMode.ClampForever;
        Animation animation = go.AddComponent<Animation>();
        animation.AddClip(clip, clip.name);
        animation.clip = clip;
        return animation;
    }
}
