/*
 * Handles what happens when the player touches an obstacle. GetItem checks the outcomes in a fixed
 * order: the obstacle is knocked away, cleared by a skill, ignored, absorbed by the shield, or it
 * damages the player. Knocking away runs a two-second flight coroutine along attackedDirect at
 * attackedSpeed, then hides the object. MustKillEffect sets that direction and speed for one
 * flight. The flight restores the defaults when it ends, and Reset shows the obstacle again.
 */
using UnityEngine;
using System.Collections;

public class ObstacleBase : ItemBase
{
    public float reducePlayerHP; //玩家碰到该障碍掉血量
    /// <summary>
    /// GetItem uses this as a threshold against the player's attack step. An attackable obstacle
    /// whose value is below that step is knocked away instead of hurting the player.
    /// </summary>
    public float attack = 0;//障碍被撞后的移动速度
    public bool isCanAttack = false;//该物体是否能被撞飞

    /// <summary>
    /// The defaults (0, 0.259, 0.966) at speed 80 are restored before a normal knock-away and after
    /// every flight.
    /// </summary>
    [HideInInspector]
    public Vector3 attackedDirect = new Vector3(0, 0.259f, 0.966f); //被激活状态时 的运动方向
    [HideInInspector]
    public float attackedSpeed = 80;//被激活状态时 的运动速度

    //新增障碍物蓝色闪电行为
    public bool IsMustKill = true;

    /// <summary>
    /// Reactivates every direct child of the obstacle.
    /// </summary>
    public override void Init()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public override void GetItem()
    {
        // Example: with isCanAttack set, attack 2 and an attack step of 3, the obstacle flies
        // away; with attack 3 it falls through to the later checks. While the player is enlarged,
        // any obstacle is knocked away.
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge || (isCanAttack && attack < IDTool.GetAttackStep(GameData.Instance.playerAttack)))
        {
            // Restores the default flight in case MustKillEffect left other values.
            attackedDirect = new Vector3(0, 0.259f, 0.966f);
            attackedSpeed = 80;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.BigHit);
            BeAttackedAnimation();
            return;
        }

        //被技能清除的物体
        if (PlayerController.Instance.isReduceHideItem)
        {
            this.gameObject.SetActive(false);
            return;
        }

        //无敌时不减血
        if (GameData.Instance.isInvincible)
        {
            return;
        }

        // Obstacles with zero or negative damage do nothing on contact.
        if (reducePlayerHP <= 0)
        {
            return;
        }

        // The shield absorbs the hit: the obstacle disappears, the shield plays its effect, and no
        // HP is lost.
        if (PlayerController.Instance.CheckProtectShield())
        {
            this.gameObject.SetActive(false);
            PlayerController.Instance.ProtectShieldCollisionEffect();
            PlayObstacleSound();
            return;
        }
        else
        {
            // Marks this obstacle so ItemTypeCheck does not count it. Reset clears the mark.
            IsHertPlayer = true;
            GameData.Instance.ReducePlayerHP(reducePlayerHP);
            PlayObstacleSound();
            // StartRemoveObstacle is called only while the player still has HP after the damage.
            if (GameData.Instance.PlayerHP > 0)
            {
                PlayerController.Instance.StartRemoveObstacle();
            }
        }
    }
    /// <summary>
    /// 触碰障碍物声音
    /// </summary>
    void PlayObstacleSound()
    {
        // Types not listed here make no sound.
        switch (this.itemType)
        {
            case ItemType.CollapsegBuildin:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CollisionSound);
                break;
            case ItemType.RollAndJump:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.JumpObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.RollObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.CommonObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.BillboardObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.BillboardObstacle02:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Bang);
                break;
            case ItemType.TollStation:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.MetalHit);
                break;
            case ItemType.CarObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CarCrash);
                break;
            case ItemType.NoLadderBusObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CarCrash);
                break;
            case ItemType.MovingCar:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CarCrash);
                break;
            case ItemType.MovingBus:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CarCrash);
                break;
            case ItemType.TruckObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CarCrash);
                break;
            case ItemType.DinosaurObstacle:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Dinasour);
                break;
            case ItemType.SuperMonster:
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Dinasour);
                break;
        }
    }

    /// <summary>
    /// The base obstacle has no approach animation. TruckObstacle overrides this.
    /// </summary>
    public override void PlayItemAnimation()
    {

    }

    /// <summary>
    /// Returns the obstacle to its untouched state: the harm flag is cleared and the object is
    /// shown again.
    /// </summary>
    public override void Reset()
    {
        IsHertPlayer = false;
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Virtual so subclasses can replace the knock-away. This version starts the flight coroutine.
    /// </summary>
    public virtual void BeAttackedAnimation()
    {
        StartCoroutine(MovingItem());
    }

    IEnumerator MovingItem()
    {
        // Kill counters are updated once, at the start of the flight.
        CalculateItemCount(this.itemType);
        //飞行时间
        float flytime = 2f;
        while (flytime > 0)
        {
            // The flight and its timer stop while paused.
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }
            flytime -= Time.deltaTime;
            // Translate moves in local space. The default direction is almost unit length, so 2
            // seconds at 80 carry the obstacle about 160 units.
            transform.Translate(attackedDirect * attackedSpeed * Time.deltaTime);
            yield return 0;
        }
        // Restores the defaults and hides the object, ready for Reset to show it again.
        attackedDirect = new Vector3(0, 0.259f, 0.966f);
        attackedSpeed = 80;
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 蓝闪电绝杀效果
    /// </summary>
    public override void MustKillEffect(PlayerController.MustKillKind mustKind)
    {
        if (!IsMustKill)
        {
            return;
        }
        switch (mustKind)
        {
            // Kinds 1 and 4 send the obstacle straight forward at four times the run speed; for
            // example, runSpeed 20 gives 80.
            case PlayerController.MustKillKind.Mustkill1:
                attackedSpeed = GameData.Instance.runSpeed * 4;
                attackedDirect = Vector3.forward;
                break;
            case PlayerController.MustKillKind.MustKill2:
                // Objects in the outer lanes (x above 1 or below -1) fly sideways and steeply
                // upward at 30. The middle lane uses the default flight.
                if (transform.position.x > 1f)
                {
                    attackedSpeed = 30f;
                    attackedDirect = new Vector3(0.557f, 0.966f, 0.966f);
                }
                else if (transform.position.x < -1f)
                {
                    attackedDirect = new Vector3(-0.557f, 0.966f, 0.966f);
                    attackedSpeed = 30f;
                }
                else
                {
                    attackedDirect = new Vector3(0, 0.259f, 0.966f);

                    attackedSpeed = 80;
                }
                break;
            case PlayerController.MustKillKind.MustKill3:
                attackedSpeed = 30;
                if (transform.position.x > 1f)
                {
                    attackedDirect = new Vector3(0.557f, 0.557f, 0.966f);
                }
                else if (transform.position.x < -1f)
                {
                    attackedDirect = new Vector3(-0.557f, 0.557f, 0.966f);
                }
                else
                {
                    // In the middle lane, PingPong over 2 seconds minus 1 swings between -1 and 1.
                    // The sideways part therefore ranges from -0.557 to 0.557, depending on the
                    // time of the hit.
                    attackedDirect = new Vector3((Mathf.PingPong(Time.time, 2f) - 1) * 0.557f, 0.259f, 0.966f);
                }
                break;
            case PlayerController.MustKillKind.MustKill4:
                attackedSpeed = GameData.Instance.runSpeed * 4;
                attackedDirect = Vector3.forward;
                break;
            case PlayerController.MustKillKind.MustKill5:
                if (transform.position.x > 1f)
                {
                    attackedSpeed = 30f;

                    attackedDirect = new Vector3(0.557f, 0.557f, 0.966f);
                }
                else if (transform.position.x < -1f)
                {
                    attackedDirect = new Vector3(-0.557f, 0.557f, 0.966f);
                    attackedSpeed = 30f;
                }
                else
                {
                    attackedDirect = new Vector3(0, 0.259f, 0.966f);
                    attackedSpeed = 80;
                }
                break;
        }
        // Little obstacles go through the normal collision path instead of flying. Ladder buses
        // stay in place, and the direction and speed just set remain until the next flight resets
        // them.
        if (this.itemType == ItemType.LittleObstacle)
        {
            GetItem();
        }
        else if (this.itemType == ItemType.LadderBusObstacle)//爬梯公交车不做任何动作
        {
            return;
        }
        else
        {
            BeAttackedAnimation();
        }
    }

    /// <summary>
    /// 计算碰撞各类型物体数量
    /// </summary>
    /// <param name="type"></param>
    void CalculateItemCount(ItemType type)
    {
        // A little obstacle adds a kill, 10 energy and a hit sound. A dinosaur adds a kill. Other
        // types are not counted.
        switch (type)
        {
            case ItemType.LittleObstacle:
                GameData.Instance.KillLittleCount++;
                GameData.Instance.CurEnergyNum += 10;
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Hit);
                break;
            case ItemType.DinosaurObstacle:
                GameData.Instance.KillDinosaurCount++;
                break;

        }
    }
}
