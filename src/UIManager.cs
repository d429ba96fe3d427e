using UnityEngine;

/// <summary>
/// The play scene's manager. Start runs the Init calls of the scene's parts in the order their
/// code needs, then plays the run's intro (GameStartBox), which starts the run. The boxes are
/// hidden in the scene, so they are held here to be set up.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    /// <summary>
    /// The run's HUD; GameStartBox shows it when the intro ends.
    /// </summary>
    public PlayerUI playerUI;

    public GameBackClickManage gameBackClickManage;
    public ShowMission showMission;
    public MissionState missionState;
    public NewPlayerGuide newPlayerGuide;

    public GameStartBox gameStartBox;
    public GameResumeBox gameResumeBox;
    public PauseBox pauseBox;
    public RebornBox rebornBox;
    public ScoreBox scoreBox;
    public ShowAward showAward;
    public GameRecordBox gameRecordBox;
    public GamePayBox gamePayBox;
    public ProtectShieldBox protectShieldBox;
    public GameGiftBox gameGiftBox;
    public GameMoneyBox gameMoneyBox;
    public GameShopBox gameShopBox;
    public GameModelBox gameModelBox;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        gameBackClickManage.Init();
        GameEventLayerController.Instance.Init();
        // MissionState fills the banner, so ShowMission comes first; both come before the counters
        // that GameData.Init already reports to MissionCheckManager.
        showMission.Init();
        missionState.Init();
        MissionCheckManager.Instance.Init();
        // The runner reads the run speed, and the item groups the win flag, that GameData.Init sets.
        GameData.Instance.Init();
        PlayerController.Instance.Init();
        CreateItemGroupManage.Instance.Init();
        newPlayerGuide.Init();

        gameResumeBox.Init();
        pauseBox.Init();
        rebornBox.Init();
        scoreBox.Init();
        showAward.Init();
        gameRecordBox.Init();
        gamePayBox.Init();
        protectShieldBox.Init();
        gameGiftBox.Init();
        gameMoneyBox.Init();
        gameShopBox.Init();
        gameModelBox.Init();

        gameStartBox.Init();
        gameStartBox.Show();
    }

    /// <summary>
    /// The runner is dead: the revive box.
    /// </summary>
    public void ShowRebornBox()
    {
        RebornBox.Instance.Show();
    }

    /// <summary>
    /// The level is won: the HUD goes.
    /// </summary>
    public void Win()
    {
        playerUI.gameObject.SetActive(false);
    }
}
