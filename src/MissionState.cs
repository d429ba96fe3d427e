/*
 * Runs the in-level mission display: a target icon, the player's icon climbing a progress bar, and
 * three star goals. In WuJin mode Init hides it. Otherwise Init reads the level's target string,
 * split on ':' with index 0 as the icon sprite and index 2 as the text. It also reads the star
 * counts and treats mission id 14 as time-limit. UpdateState takes the current count and first
 * updates the star count through FinishMissionEvent. It then maps the count to a 0 to 1 fraction
 * that tweens the icon and the bar. DelayCheckWin and Win end the level; the win is put off while
 * the player is flying, enlarged or spring jumping.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using PathologicalGames;
public class MissionState : MonoBehaviour
{
    public static MissionState Instance;
    
    public tk2dSprite MissonIcon;
    public tk2dSprite AotemanIcon;
    public tk2dSlicedSprite Progress;
    public Transform TargetTran;
    public Transform Star1Tran;
    public Transform Star2Tran;
    public Transform Star3Tran;
    public EasyFontTextMesh FinishMission;
    public tk2dTextMesh CurMissionCount;

    /// <summary>
    /// The icon moves from y -370 to -60 and the bar from length 10 to 300 as the fraction goes
    /// from 0 to 1; at 0.5 that is y -215 and length 155.
    /// </summary>
    Vector3 AotemanOriPos = new Vector3(0, -370, 0);
    Vector3 AotemanMaxPos = new Vector3(0, -60, 0);
    float ProgressOriLength = 10;
    float ProgressMaxLength = 300;
    /// <summary>
    /// Three thresholds indexed 0 to 2; UpdateState and FinishMissionEvent index up to 2, so the
    /// level data must give at least three.
    /// </summary>
    int[] MissionStepCount;
    /// <summary>
    /// In normal missions, the number of stars earned so far (0 to 3); in time-limit missions, the
    /// number still held, starting at 3.
    /// </summary>
    int missionAlreadyGet;

    public int MissionAlreadyGet
    {
        get { return missionAlreadyGet; }
    }
    [HideInInspector]
    public Transform tempTran;

    bool isTimeLimitMission;

    SpawnPool itemPool;

    string[] targetArr;

    public void Init()
    {
        // WuJin mode has no mission: the display is hidden and Instance is not assigned.
        if (PlayerData.Instance.GetGameMode().CompareTo("WuJin") == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        string playerIcon = ModelData.Instance.GetPlayerIcon(PlayerData.Instance.GetSelectedModel());
        string targetStr = LevelData.Instance.GetLevelTargetStr(PlayerData.Instance.GetSelectedLevel());
        targetArr = targetStr.Split(':');
        MissionState.Instance = this;
        gameObject.SetActive(true);

        // The pool is looked up once and reused on later Init calls.
        if (itemPool == null)
        {
            itemPool = PoolManager.Pools["ItemPool"];
        }

        // Mission id 14 marks a time-limit mission, which starts holding all three stars; others
        // start with none.
        if (LevelData.Instance.GetMissionId(PlayerData.Instance.GetSelectedLevel()) == 14)
        {
            isTimeLimitMission = true;
            missionAlreadyGet = 3;
        }
        else
        {
            isTimeLimitMission = false;
            missionAlreadyGet = 0;
        }

        // The two modes space the stars 100 units apart; time-limit stars sit one step lower.
        if (isTimeLimitMission)
        {
            MissonIcon.transform.localPosition = new Vector3(0, -60, 0);
            AotemanIcon.transform.localPosition = AotemanOriPos;
            Star1Tran.localPosition = new Vector3(12, -300, 0);
            Star2Tran.localPosition = new Vector3(12, -200, 0);
            Star3Tran.localPosition = new Vector3(12, -100, 0);
        }
        else
        {
            MissonIcon.transform.localPosition = new Vector3(0, -370, 0);
            AotemanIcon.transform.localPosition = AotemanOriPos;
            Star1Tran.localPosition = new Vector3(12, -200, 0);
            Star2Tran.localPosition = new Vector3(12, -100, 0);
            Star3Tran.localPosition = new Vector3(12, 0, 0);
        }

        ShowMission.Instance.SetMissionIcon(targetArr[0]);
        ShowMission.Instance.SetMissionText(targetArr[2]);
        MissonIcon.SetSprite(targetArr[0]);
        AotemanIcon.SetSprite(playerIcon);

        MissionStepCount = LevelData.Instance.GetLevelTargetCountArr(PlayerData.Instance.GetSelectedLevel());
        // Time-limit labels show the bare threshold with the star icon lit; normal labels show X
        // and the count, with the icon off until earned.
        for (int i = 0; i < MissionStepCount.Length; i++)
        {
            if (isTimeLimitMission)
            {
                TargetTran.FindChild("Star" + (i + 1)).FindChild("Count").GetComponent<tk2dTextMesh>().text = MissionStepCount[i].ToString();
                TargetTran.FindChild("Star" + (i + 1)).FindChild("Icon").gameObject.SetActive(true);
            }
            else
            {
                TargetTran.FindChild("Star" + (i + 1)).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + MissionStepCount[i];
                TargetTran.FindChild("Star" + (i + 1)).FindChild("Icon").gameObject.SetActive(false);
            }
        }

        // Count 0 places the bar empty in normal mode and at 0.99 in time-limit mode, where all
        // stars are held; in normal mode this call also spawns one flying icon.
        UpdateState(0);

        FinishMission.gameObject.SetActive(false);
    }

    public void UpdateState(float num)
    {
        float awrad;

        // Floored to a whole count for the star check and the label; the fraction below still uses
        // the raw float.
        int wholeCount = int.Parse(Mathf.Floor(num).ToString());

        // Runs first so that missionAlreadyGet matches this count when the fraction formula is
        // chosen.
        FinishMissionEvent(wholeCount);

        if (isTimeLimitMission)
        {
            // Time-limit thresholds fall from star 1 to star 3, e.g. 90, 60, 30. Holding 2 stars
            // at num 45: p = (60 - 45) * 0.33 / (60 - 30) = 0.165, so the fraction is 0.33 + 0.165
            // = 0.495.
            if (missionAlreadyGet > 0 && missionAlreadyGet < 3)
            {
                float p = (MissionStepCount[missionAlreadyGet - 1] - num) * 0.33f / (MissionStepCount[missionAlreadyGet - 1] - MissionStepCount[missionAlreadyGet]);
                awrad = (missionAlreadyGet - 1) * 0.33f + p;
            }
            else if (missionAlreadyGet == 3)
            {
                // With all three held, the top third drains from 0.99 at num 0 to 0.66 at the
                // third threshold; num 15 of 30 gives 0.825.
                awrad = 0.66f + (MissionStepCount[2] - num) * 0.33f / MissionStepCount[2];
            }
            else
            {
                awrad = 0f;
            }
            // Past the first threshold the one-star formula goes below zero, so it is held at 0.
            if (awrad < 0)
            {
                awrad = 0;
            }
        }
        else
        {
            if (missionAlreadyGet > 0 && missionAlreadyGet < 3)
            {
                // Normal example with thresholds 10, 20, 30: one star at num 15 gives p = (15 -
                // 10) * 0.33 / (20 - 10) = 0.165, so the fraction is 0.495.
                float p = (num - MissionStepCount[missionAlreadyGet - 1]) * 0.33f / (MissionStepCount[missionAlreadyGet] - MissionStepCount[missionAlreadyGet - 1]);
                awrad = missionAlreadyGet * 0.33f + p;
            }
            else
            {
                // With no star yet, the first third grows linearly: num 5 of 10 gives 0.165.
                awrad = num * 0.33f / MissionStepCount[0];
            }
            // Three stars always show a full bar, as does any overshoot past 1.
            if (awrad > 1 || missionAlreadyGet >= 3)
            {
                awrad = 1;
            }
        }

        if (isTimeLimitMission)
        {
            CurMissionCount.text = wholeCount.ToString();
        }
        else
        {
            CurMissionCount.text = "X" + wholeCount;
            // Normal mode spawns one flying target icon from a fixed point on every UpdateState
            // call.
            itemPool.Spawn("UIMissionIcon").GetComponent<UIMissinAnim>().Anim(new Vector3(-190, -45, 0), targetArr[0]);
        }
        Vector3 dstPos = AotemanOriPos + new Vector3(0, (AotemanMaxPos.y - AotemanOriPos.y) * awrad, 0);
        Vector2 dstVec = new Vector2(Progress.dimensions.x, ProgressOriLength + (ProgressMaxLength - ProgressOriLength) * awrad);

        HOTween.To(AotemanIcon.transform, 0.3f, new TweenParms().Prop("localPosition", dstPos));
        HOTween.To(Progress, 0.3f, new TweenParms().Prop("dimensions", dstVec));
    }

    /// <summary>
    /// Time-limit: keeps the highest star count i whose threshold is still above num, and hides
    /// star i + 1 when the count drops. Normal: lights every star newly reached, in order.
    /// </summary>
    void FinishMissionEvent(float num)
    {
        if (isTimeLimitMission)
        {
            for (int i = 3; i > 0; i--)
            {
                // With thresholds 90, 60, 30, num 45 fails the i = 3 test (45 < 30 is false) and
                // stops at i = 2, hiding Star3.
                if (num < MissionStepCount[i - 1])
                {
                    // The star is hidden and its text shown only when the count changes, so
                    // repeated updates at the same count do nothing.
                    if (missionAlreadyGet != i)
                    {
                        TargetTran.FindChild("Star" + (i + 1)).FindChild("Icon").gameObject.SetActive(false);
                        StartCoroutine("FinishEffect", (i + 1).ToString());
                    }
                    missionAlreadyGet = i;
                    break;
                }
            }
        }
        else
        {
            // Every star passed in one update is lit in the same call, each with its own text
            // effect.
            for (int i = 1; i <= 3; i++)
            {
                if (num >= MissionStepCount[i - 1] && i > missionAlreadyGet)
                {
                    missionAlreadyGet = i;
                    tempTran = TargetTran.FindChild("Star" + i).FindChild("Icon");
                    tempTran.localScale = Vector3.one;
                    TargetTran.FindChild("Star" + i).FindChild("Icon").gameObject.SetActive(true);
                    // From jumps to 3.2x and tweens back to the current scale of 1, so the star
                    // shrinks into place.
                    HOTween.From(tempTran, 0.5f, new TweenParms().Prop("localScale", new Vector3(3.2f, 3.2f, 3.2f)).Ease(EaseType.EaseInOutBack));
                    StartCoroutine("FinishEffect", i.ToString());
                }
            }
        }
    }

    /// <summary>
    /// The text says failed for time-limit goals and done otherwise. It grows in over 0.3 s, stays
    /// 1.3 s and shrinks away over 0.3 s.
    /// </summary>
    IEnumerator FinishEffect(string Id)
    {
        if (isTimeLimitMission)
        {
            FinishMission.text = "目标 " + Id + " 失败";
        }
        else
        {
            FinishMission.text = "目标 " + Id + " 完成";
        }
        FinishMission.gameObject.SetActive(true);
        FinishMission.transform.localScale = Vector3.zero;
        HOTween.To(FinishMission.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one));
        yield return new WaitForSeconds(1.3f);
        HOTween.To(FinishMission.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.zero));
        yield return new WaitForSeconds(0.3f);
        FinishMission.gameObject.SetActive(false);
    }

    /// <summary>
    /// Must be run with StartCoroutine. After 0.5 s it waits frame by frame while the game is
    /// paused, then checks the player state.
    /// </summary>
    public IEnumerator DelayCheckWin()
    {
        yield return new WaitForSeconds(0.5f);
        while (GameData.Instance.IsPause)
        {
            yield return 0;
        }
        if (IsChangeWin())
        {
            GameData.Instance.PlayerStateChangeEvent += ChangePlayerState;
        }
        else
        {
            Win();
        }
    }

    bool IsChangeWin()
    {
        if (GameData.Instance.curPlayerState == PlayerState.Enlarge || GameData.Instance.curPlayerState == PlayerState.Fly || GameData.Instance.curPlayerState == PlayerState.LastFly || GameData.Instance.curPlayerState == PlayerState.PreFly || GameData.Instance.curPlayerState == PlayerState.SpringJumping)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Waits through the held states for the runner to be back on the road, Null after a flight or
    /// a spring jump and Normal after Enlarge, then wins and unsubscribes.
    /// </summary>
    void ChangePlayerState(PlayerState state)
    {
        // Other states leave the handler subscribed, so it keeps waiting.
        switch (state)
        {
            case PlayerState.Null:
            case PlayerState.Normal:
                Win();
                GameData.Instance.PlayerStateChangeEvent -= ChangePlayerState;
                break;
        }
    }

    /// <summary>
    /// Puts game data, the item spawner, both cameras and the UI into the win state in that order,
    /// then removes the protect shield if the player still has one.
    /// </summary>
    public void Win()
    {
        GameData.Instance.Win();
        CreateItemGroupManage.Instance.Win();
        CameraFollow.Instance.Win();
        CameraController.Instance.Win();
        UIManager.Instance.Win();
        if (PlayerController.Instance.CheckProtectShield())
        {
            PlayerController.Instance.HideProtectShield();
        }
    }
}
