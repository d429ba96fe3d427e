/*
 * Holds one run's shared state (speed, HP, coins, score, distance, energy, pause, death and win
 * flags, and player state) and turns changes into events or mission checks. Most properties store
 * the value, then raise an event for listeners or call MissionCheckManager.Check with the new
 * total, and some also add score. Init reads the selected model and item upgrades from stored
 * player data and must run before a run starts. Death leads through IsDead to a reborn box and
 * Reborn, while Win and Loss end the run and show result boxes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DarkTonic.MasterAudio;
using PathologicalGames;

public class GameData : MonoSingletonBase<GameData>
{
    public delegate void PlayerStateChangeHandler(PlayerState playState);
    public PlayerStateChangeHandler PlayerStateChangeEvent;
    public delegate void PlayerDataChangeHandler(float dataNum);
    public delegate void PlayerRoadStateChangeHandler(PlayerRoadState playRoadState);
    public delegate void GameStateChangeHandler(bool pauseState);

    public static bool IsEnterGame;

    public PlayerRoadStateChangeHandler PlayerRoadStateChangeEvent;

    private PlayerRoadState curPlayerRoadState = PlayerRoadState.StraightRoad;

    /// <summary>
    /// Current forward speed; Init and Reborn set it and origRunSpeed back to startRunSpeed.
    /// </summary>
    public float runSpeed = 23;
    public float origRunSpeed = 23;
    public float startRunSpeed = 23;
    public float maxRunSpeed = 35;

    /// <summary>
    /// Multipliers for item durations or coin gains; each starts at 1, and SetSkillAddPercent
    /// raises the one named by the model's skill.
    /// </summary>
    public float MagnetUseTimeAddPercent = 1;
    public float ProtectShieldTimeAddPercent = 1;
    public float CoinAddPercent = 1;
    public float EnlargeTimeAddPercent = 1;

    /// <summary>
    /// Shared durations; Init overwrites the magnet, shield, aircraft and enlarge times from
    /// upgrade data, while the rest keep these values.
    /// </summary>
    public static float MagnetUseTime = 10;
    public static float MultipleCoinUseTime = 10;
    public static float InvincibleTime = 2;
    public static float SpeedUpTime = 1;
    public static float ProtectShieldTime = 5;
    public static float AircraftTime = 5;
    public static float MustKillDistance = 150;
    public static float EnlargeTime = 10;
    public static float SpringJumpSpeed = 15.5f;
    public static float JumpVolue = 7.5f;

    /// <summary>
    /// Setting always raises PlayerRoadStateChangeEvent, even when the value is unchanged.
    /// </summary>
    public PlayerRoadState CurPlayerRoadState
    {
        get { return curPlayerRoadState; }
        set
        {
            curPlayerRoadState = value;
            if (PlayerRoadStateChangeEvent != null)
            {
                PlayerRoadStateChangeEvent(curPlayerRoadState);
            }
        }
    }

    private float jumpObstacleCount = 0;
    /// <summary>
    /// The counters below share one pattern: the setter stores the new total and passes it to the
    /// matching mission check, so callers assign the running total.
    /// </summary>
    public float JumpObstacleCount
    {
        get
        {
            return jumpObstacleCount;
        }
        set
        {
            jumpObstacleCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.RecycleJumpObstacle, jumpObstacleCount);
        }
    }
    private float rollObstacleCount = 0;
    public float RollObstacleCount
    {
        get
        {
            return rollObstacleCount;
        }
        set
        {
            rollObstacleCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.RecycleRollObstacle, rollObstacleCount);
        }
    }
    private float busObstacleCount = 0;
    public float BusObstacleCount
    {
        get
        {
            return busObstacleCount;
        }
        set
        {
            busObstacleCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.RecycleBusObstacle, busObstacleCount);
        }
    }
    private float killDinosaurCount = 0;
    public float KillDinosaurCount
    {
        get
        {
            return killDinosaurCount;
        }
        set
        {
            killDinosaurCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.KillDinosaur, killDinosaurCount);
            // Each assignment, not each unit of increase, adds 20 points.
            GameData.Instance.ScoreCount += 20;
        }
    }
    private float tollStationCount = 0;
    public float TollStationCount
    {
        get
        {
            return tollStationCount;
        }
        set
        {
            tollStationCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.RecycleTollStation, tollStationCount);
        }
    }
    private float tuoBusObstacleCount = 0;
    public float TuoBusObstacleCount
    {
        get
        {
            return tuoBusObstacleCount;
        }
        set
        {
            tuoBusObstacleCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.RecycleTuoBusObstacle, tuoBusObstacleCount);
        }
    }
    private float xiahuaRollAndJumpCount = 0;
    public float XiahuaRollAndJumpCount
    {
        get
        {
            return xiahuaRollAndJumpCount;
        }
        set
        {
            xiahuaRollAndJumpCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.XiaHuaRollAndJump, xiahuaRollAndJumpCount);
        }
    }
    private float nengLiangDouCount = 0;
    public float NnengLiangDouCount
    {
        get
        {
            return nengLiangDouCount;
        }
        set
        {
            nengLiangDouCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.CollectNengLiangDou, nengLiangDouCount);
        }
    }
    private float caiXingCount = 0;
    public float CaiXingCount
    {
        get
        {
            return caiXingCount;
        }
        set
        {
            caiXingCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.CollectCaiXing, caiXingCount);
        }
    }
    private float chaoRenJieZhiCount = 0;
    public float ChaoRenJieZhiCount
    {
        get
        {
            return chaoRenJieZhiCount;
        }
        set
        {
            chaoRenJieZhiCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.CollectChaoRenJieZhi, chaoRenJieZhiCount);
        }
    }
    private float saiWenJieZhiCount = 0;
    public float SaiWenJieZhiCount
    {
        get
        {
            return saiWenJieZhiCount;
        }
        set
        {
            saiWenJieZhiCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.CollectSaiWenJieZhi, saiWenJieZhiCount);
        }
    }

    private float coinMultiple = 1f;

    /// <summary>
    /// Coins gained per pickup: Coin.GetItem adds this to CollectCoin, so a multiple of 2 adds 2
    /// per coin.
    /// </summary>
    public float CoinMultiple
    {
        get { return coinMultiple; }
        set
        {
            coinMultiple = value;
            if (CoinMultipleEvent != null)
            {
                CoinMultipleEvent(coinMultiple);
            }
        }
    }

    public event PlayerDataChangeHandler CoinMultipleEvent;

    private float collectCoin = 0;

    /// <summary>
    /// Raises CollectCoinEvent for listeners first, then checks the coin mission with the new
    /// total.
    /// </summary>
    public float CollectCoin
    {
        get { return collectCoin; }
        set
        {
            collectCoin = value;
            if (CollectCoinEvent != null)
            {
                CollectCoinEvent(collectCoin);
            }
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.CollectCoin, collectCoin);
        }
    }

    public event PlayerDataChangeHandler CollectCoinEvent;

    private int killLittleCount = 0;
    public int KillLittleCount
    {
        get
        {
            return killLittleCount;
        }
        set
        {
            killLittleCount = value;
            MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.KillLitttlObstacle, killLittleCount);
            // Each assignment adds 10 points.
            GameData.Instance.ScoreCount += 10;
        }
    }

    private float scoreCount = 0;
    public float ScoreCount
    {
        get { return scoreCount; }
        set
        {
            scoreCount = value;
            if (ScoreCountEvent != null)
            {
                ScoreCountEvent(scoreCount);
            }
        }
    }

    /// <summary>
    /// Best score read from player data in Init; Loss compares the run's score against it.
    /// </summary>
    public float WuJinHighestScore = 0;
    public float HuoQiXiConut = 0;
    public float DiQiXiConut = 0;
    public float JinQiXiConut = 0;
    public float FengQiXiConut = 0;
    public float GuangQiXiConut = 0;

    public event PlayerDataChangeHandler ScoreCountEvent;

    private float runDistance = 0;

    public float RunDistance
    {
        get { return runDistance; }
        set
        {
            runDistance = value;
            if (RunDistanceEvent != null)
            {
                RunDistanceEvent(runDistance);
            }
        }
    }

    public event PlayerDataChangeHandler RunDistanceEvent;
    /// <summary>
    /// Init sets it to 200.
    /// </summary>
    private int maxEnergyNum;//粒子能量槽满容量
    private int curEnergyNum = 0;//粒子能量槽数值

    /// <summary>
    /// Ignored during the three fly states. Otherwise it stores the value and reports the fill
    /// ratio; for example, 150 of 200 sends 0.75.
    /// </summary>
    public int CurEnergyNum
    {
        get { return curEnergyNum; }
        set
        {
            if (CurPlayerState == PlayerState.PreFly || CurPlayerState == PlayerState.Fly || CurPlayerState == PlayerState.LastFly)
            {
                return;
            }
            curEnergyNum = value;
            if (PlayerEnergyEvent != null)
            {
                PlayerEnergyEvent(curEnergyNum * 1f / maxEnergyNum);
            }
            // A full bar turns the runner giant.
            if (curEnergyNum >= maxEnergyNum && CurPlayerState != PlayerState.Enlarge)
            {
                // Because the coroutine sets Enlarge before its first yield, further gains during
                // the countdown do not start a second one.
                StartCoroutine(EnlargeCountDown());
            }
        }
    }

    /// <summary>
    /// Giant for EnlargeTime with the hero's bonus, not counting paused time (Enlarge pauses for
    /// its first second). Then back to Normal, which lets a win held meanwhile come, and the bar
    /// starts again from 0.
    /// </summary>
    private IEnumerator EnlargeCountDown()
    {
        CurPlayerState = PlayerState.Enlarge;
        PlayerController.Instance.Enlarge();
        float enlargeTime = EnlargeTime * EnlargeTimeAddPercent;
        while (enlargeTime > 0)
        {
            while (IsPause)
            {
                yield return 0;
            }
            enlargeTime -= Time.deltaTime;
            yield return 0;
        }
        PlayerController.Instance.Recovery();
        CurPlayerState = PlayerState.Normal;
        // Assigned through the property, so PlayerEnergyEvent fires with 0 and the bar is shown
        // empty.
        CurEnergyNum = 0;
    }

    public event PlayerDataChangeHandler PlayerEnergyEvent;

    private float playerHP;

    /// <summary>
    /// Read-only; HP changes only through the three methods below, each of which raises
    /// PlayerHPEvent.
    /// </summary>
    public float PlayerHP
    {
        get { return playerHP; }
    }

    public void SetPlayerHP(float hp)
    {
        playerHP = hp;
        if (PlayerHPEvent != null)
        {
            PlayerHPEvent(playerHP);
        }
    }

    public void AddPlayerHP(float hp)
    {
        playerHP += hp;
        if (PlayerHPEvent != null)
        {
            PlayerHPEvent(playerHP);
        }
    }

    /// <summary>
    /// Ignored after a win. HP may reach 0 or below here, but this only plays the death sound and
    /// disables the back key; it does not set IsDead.
    /// </summary>
    public void ReducePlayerHP(float hp)
    {
        if (isWin)
        {
            return;
        }
        playerHP -= hp;
        HurtEffect.Instance.Show();
        CameraFollow.Instance.ActiveShake();
        if (playerHP > 0)
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Hurt);
        }
        else
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Die);
            GameBackClickManage.Instance.AndroidBackKeyEnable = false;
        }
        if (PlayerHPEvent != null)
        {
            PlayerHPEvent(playerHP);
        }
    }

    public event PlayerDataChangeHandler PlayerHPEvent;

    private bool isDead;

    public bool IsDead
    {
        get
        {
            return isDead;
        }
        set
        {
            isDead = value;
            // Only setting true has side effects: the device vibrates, the dialog layer is
            // selected, and after 1 second WaitToEnd pauses and opens the reborn box.
            if (isDead)
            {
                Handheld.Vibrate();
                GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
                Invoke("WaitToEnd", 1f);
            }
        }
    }

    private void WaitToEnd()
    {
        IsPause = true;
        UIManager.Instance.ShowRebornBox();
    }

    /// <summary>
    /// Restores a dead run: it unpauses with an event, clears death, sets HP to 2, resets flags and
    /// speed, and sets the state to Null. It then starts the must-kill skill for MustKillDistance
    /// and invincibility before PlayerController.Reborn.
    /// </summary>
    public void Reborn()
    {
        IsPause = false;
        IsDead = false;
        SetPlayerHP(2);
        isDead = false;
        isPause = false;
        isWin = false;
        isStartRun = false;
        CurPlayerState = PlayerState.Null;
        runSpeed = startRunSpeed;
        origRunSpeed = startRunSpeed;
        PlayerController.Instance.StartMustKillSkill(MustKillDistance);
        PlayerController.Instance.StartInvincible(InvincibleTime);
        PlayerController.Instance.Reborn();
    }

    private float playUseTime;

    public float PlayUseTime
    {
        get { return playUseTime; }
        set
        {
            playUseTime = value;
            // The value updates every frame, but the time mission is checked only on frames whose
            // count is a multiple of 30.
            if (Time.frameCount % 30 == 0)
            {
                MissionCheckManager.Instance.Check(MissionCheckManager.CheckType.LimitTime, playUseTime);
            }
        }
    }

    private bool isPause = false;

    public bool IsPause
    {
        get { return isPause; }
        set
        {
            isPause = value;
            if (GameStateChangeEvent != null)
            {
                GameStateChangeEvent(isPause);
            }
        }
    }

    public event GameStateChangeHandler GameStateChangeEvent;

    public PlayerState curPlayerState;

    /// <summary>
    /// Assigning the current value is ignored, so listeners hear only real changes.
    /// </summary>
    public PlayerState CurPlayerState
    {
        get { return curPlayerState; }
        set
        {
            if (curPlayerState == value)
            {
                return;
            }
            curPlayerState = value;
            if (PlayerStateChangeEvent != null)
            {
                PlayerStateChangeEvent(curPlayerState);
            }
        }
    }

    public bool isInvincible = false;
    public bool isWin = false;
    public bool isStartRun = false;
    public bool IsAppearLiBao = false;
    public int selectedModelId;

    public float playerAttack = 10;

    public override void Init()
    {
        selectedModelId = PlayerData.Instance.GetSelectedModel();
        WuJinHighestScore = PlayerData.Instance.GetWuJinHighestScroe();
        // HP is the model's HP passed through IDTool.GetHPStep.
        SetPlayerHP(IDTool.GetHPStep(ModelData.Instance.GetHP(selectedModelId)));
        playerAttack = ModelData.Instance.GetAttack(selectedModelId);
        // CoinMultiple is set to 1 and then raised by the permanent bonus, so a bonus of 1 gives
        // 2; both assignments raise CoinMultipleEvent.
        CoinMultiple = 1f;
        CoinMultiple += PlayerData.Instance.GetForeverMultipleCoin();
        origRunSpeed = startRunSpeed;
        runSpeed = startRunSpeed;
        // Fields, not properties, are cleared here, so no pause events fire; CurPlayerState still
        // raises its event if the state changes.
        isDead = false;
        isPause = false;
        isInvincible = false;
        isWin = false;
        isStartRun = false;
        CurPlayerState = PlayerState.Null;
        maxEnergyNum = 200;
        // Set on the field, which skips the fly check, the energy event and the enlarge trigger in
        // the setter.
        curEnergyNum = 0;
        HuoQiXiConut = 0;
        DiQiXiConut = 0;
        JinQiXiConut = 0;
        FengQiXiConut = 0;
        GuangQiXiConut = 0;
        MagnetUseTime = ItemUpgradeData.Instance.GetUseTime(PlayerData.Instance.GetItemUpgradeId(PlayerData.ItemType.Magnet));
        ProtectShieldTime = ItemUpgradeData.Instance.GetUseTime(PlayerData.Instance.GetItemUpgradeId(PlayerData.ItemType.ProtectShield));
        AircraftTime = ItemUpgradeData.Instance.GetUseTime(PlayerData.Instance.GetItemUpgradeId(PlayerData.ItemType.Aircraft));
        EnlargeTime = ItemUpgradeData.Instance.GetUseTime(PlayerData.Instance.GetItemUpgradeId(PlayerData.ItemType.Enlarge));
        // Assigned through the property, so the time mission is checked with 0 if this frame's
        // count is a multiple of 30.
        PlayUseTime = 0f;
        IsAppearLiBao = false;
        SetSkillAddPercent();
    }

    /// <summary>
    /// The model's skill name chooses which of four percents gets the skill proportion added; an
    /// unmatched name changes none of them. The model's coin bonus is then always added to
    /// CoinAddPercent.
    /// </summary>
    private void SetSkillAddPercent()
    {
        var skillName = ModelData.Instance.GetSkillName(selectedModelId);
        switch (skillName)
        {
            case "MagnetUseTimeAddPercent":
                MagnetUseTimeAddPercent += ModelData.Instance.GetSkillProportion(selectedModelId);
                break;
            case "ProtectShieldTimeAddPercent":
                ProtectShieldTimeAddPercent += ModelData.Instance.GetSkillProportion(selectedModelId);
                break;
            case "CoinAddPercent":
                CoinAddPercent += ModelData.Instance.GetSkillProportion(selectedModelId);
                break;
            case "EnlargeTimeAddPercent":
                EnlargeTimeAddPercent += ModelData.Instance.GetSkillProportion(selectedModelId);
                break;
        }
        CoinAddPercent += ModelData.Instance.GetCoinAddPercent(selectedModelId);

    }

    private void LateUpdate()
    {
        // Play time counts only after the run starts, and only while it is not paused, dead or
        // won.
        if (isStartRun && !isPause && !isDead && !isWin)
        {
            PlayUseTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Marks the win so ReducePlayerHP ignores further hits, centres the player and lets WaitToWin
    /// show the score box.
    /// </summary>
    public void Win()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Win);
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Nothing);
        GameBackClickManage.Instance.AndroidBackKeyEnable = false;
        isWin = true;
        PlayerController.Instance.SetPlayerPostion(PlayerController.RoadPosition.Middle);
        PlayerController.Instance.WaitToWin();
        StartCoroutine(WaitToWin());
    }

    private IEnumerator WaitToWin()
    {
        // When IsWuJinGameMode is false, the box appears after 9 seconds; otherwise it appears at
        // once.
        if (!PlayerData.Instance.IsWuJinGameMode())
        {
            yield return new WaitForSeconds(9);
        }
        ScoreBox.Instance.Show();
        yield return 0;
    }

    public void Loss()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Loss);
        isWin = false;
        // A score above the stored best in the mode named "WuJin" shows the record box instead of
        // the score box.
        if (PlayerData.Instance.GetGameMode().CompareTo("WuJin") == 0 && GameData.Instance.ScoreCount > GameData.Instance.WuJinHighestScore)
        {
            GameRecordBox.Instance.Show();
        }
        else
        {
            ScoreBox.Instance.Show();
        }
    }

    /// <summary>
    /// Reloads HP and attack from the newly selected model unless the player is dead; HP is set to
    /// the model's value, not kept.
    /// </summary>
    private void UpdateModel(int modelId)
    {
        if (IsDead)
        {
            return;
        }
        selectedModelId = PlayerData.Instance.GetSelectedModel();
        SetPlayerHP(IDTool.GetHPStep(ModelData.Instance.GetHP(selectedModelId)));
        playerAttack = ModelData.Instance.GetAttack(selectedModelId);
    }
    /// <summary>
    /// Subscribes only while enabled; OnDisable removes the same handler.
    /// </summary>
    void OnEnable()
    {
        PlayerData.Instance.UpdateModelChangeEvent += UpdateModel;
    }

    void OnDisable()
    {
        PlayerData.Instance.UpdateModelChangeEvent -= UpdateModel;
    }
}
