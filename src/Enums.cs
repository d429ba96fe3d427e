/// <summary>
/// Touch layers of the menu's UI camera (EventLayerController) and dim backdrop (BlackBGControl).
/// </summary>
public enum EventLayer
{
    UI,
    Dialog,
    SecondDialog,
    ThirdDialog,
    EveryThing,
}

/// <summary>
/// The menu scene's boxes, shown and hidden through UIController.
/// </summary>
public enum UIBoxType
{
    MainInterface,
    SigninBox,
    QuitGameBox,
    SettingBox,
    FirstBuyBox,
    SupperGiftBagBox,
    ActivityCenterBox,
    TurnplateBox,
    NewTurnplateBox,
    KeyConversionBox,
    SystemAwardBox,
    ModelBox,
    AotemanZaohuan,
    AoteJiazhuBox,
    ConversionCenterBox,
    AccessGiftBagBox,
    DuplicateBox,
    LevelInfoBox,
    StrngthBox,
    ShopBox,
    GiftBox,
}

/// <summary>
/// What the runner is doing; GameData.CurPlayerState raises PlayerStateChangeEvent.
/// </summary>
public enum PlayerState
{
    Null,
    Normal,
    Jump,
    Roll,
    SpringJump,
    SpringJumping,
    PreFly,
    Fly,
    LastFly,
    Enlarge,
}

public enum PlayerRoadState
{
    StraightRoad,
    TunnelRoad,
}

/// <summary>
/// The run items. Each name is also the ItemPool prefab name that ItemGroupData lays out.
/// </summary>
public enum ItemType
{
    Coin,
    HongBao,
    YuanBao,
    AoteJieZi,
    AoteWangGuan,
    AoteYanJing,
    AoteHuiZhang,
    Magnet,
    ProtectShield,
    SpeedUp,
    Spring,
    Mustkill,
    GuangZhiKuiZengGift,
    HuDunGift,
    WinItem,
    CollapsegBuildin,
    RollAndJump,
    JumpObstacle,
    RollObstacle,
    CommonObstacle,
    BillboardObstacle,
    BillboardObstacle02,
    TollStation,
    CarObstacle,
    NoLadderBusObstacle,
    MovingCar,
    MovingBus,
    TruckObstacle,
    DinosaurObstacle,
    SuperMonster,
    LittleObstacle,
    LadderBusObstacle,
}

/// <summary>
/// The buildings beside a road piece; Both keeps the previous ones.
/// </summary>
public enum RoadType
{
    Both,
    HighBuilding,
    LowBuilding,
    Straight,
    Tunnel,
    Bridge,
}

/// <summary>
/// The road side of a giant monster's shock wave.
/// </summary>
public enum SuperMosterPos
{
    RoadLeft,
    RoadRight,
}

/// <summary>
/// The floating "+n" tips: coins, energy and score.
/// </summary>
public enum TipType
{
    Golden,
    Power,
    Score,
}

/// <summary>
/// The swipes the new-player guide asks for.
/// </summary>
public enum GuideType
{
    Left,
    Right,
    Jump,
    Roll,
}

/// <summary>
/// What a shop pack sells or gives; ShopData holds the names.
/// </summary>
public enum ShopItemType
{
    Null,
    DoubleCoin,
    Coin,
    Jewel,
    Power,
}

/// <summary>
/// The five heroes; each value is the hero id that IDTool.GetModleKind returns.
/// </summary>
public enum ModleKind
{
    SunWuKong = 1,
    WuChang = 2,
    NuZhong = 3,
    LuoLiSi = 4,
    Aoteman = 5,
}

/// <summary>
/// Sorting orders of the menu's dim backdrop, one per box that dims the screen.
/// </summary>
public enum SpriteOrder
{
    ActivityBoxBG = 19,
    AotemanZaohuanBoxBG = 59,
}
