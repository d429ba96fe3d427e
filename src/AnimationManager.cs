/*
 * Drives the player's legacy Animation component as a per-frame state machine. animationState
 * holds the current state method, and Update calls it every frame unless the game is paused while
 * isNotPlayingModel is false. Each state method plays its clip; one-shot actions watch
 * normalizedTime and hand control back to Run. Several states also write
 * GameData.Instance.CurPlayerState, which obstacles and pickups read. Enlarge survives the other
 * states: jumps and rolls fall straight back to Run while it is set, and Run never clears it.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    //跑步
    public AnimationSet run;
    //跑步向左拐
    public AnimationSet turnLeft;
    //跑步向右拐
    public AnimationSet turnRight;
    //跳跃
    public AnimationSet jumpUp1;
    //跳跃
    public AnimationSet jumpUp2;
    //下滑
    public AnimationSet roll;
    //飞行
    public AnimationSet fly;
    //死亡
    public AnimationSet dead1;
    //死亡
    public AnimationSet dead2;
    //起飞
    public AnimationSet preFly;
    //降落
    public AnimationSet lastFly;
    //降落到跑步
    public AnimationSet lastFlyLoop;
    //弹簧跳
    public AnimationSet springJump;

    //失去护盾
    public AnimationSet xiaHua;

    //开始动画
    public AnimationSet opening;

    public AnimationSet win;//播放赢得动画时播放

    public AnimationSet standUp;//站起动画

    public AnimationSet jiNeng1;//技能动画

    public AnimationSet jiNeng2;//技能动画

    public AnimationSet gongJi1;//攻击动画

    /// <summary>
    /// Current state method. Other code switches states by assigning it, and Init sets it to Run.
    /// </summary>
    public AnimationHandle animationState;

    public bool isNotPlayingModel;//执行模型动画标签，使游戏暂停时仍然可以播放

    /// <summary>
    /// Last speed applied to the run clip, recomputed on every Run call.
    /// </summary>
    float speed_Run;
    [HideInInspector]
    public float animationRunSpeed;//调整角色下滑到大轨道上时动画的速度

    /// <summary>
    /// Parent PlayerController cached in Init. LastFly reads its CharacterController to detect
    /// landing, so Init must run before that state is used.
    /// </summary>
    PlayerController controller;

    /// <summary>
    /// Clip plus speed multiplier. Only Run, the two jumps and the two turns apply speedAnimation;
    /// every other state plays at the clip's current speed.
    /// </summary>
    [System.Serializable]
    public class AnimationSet
    {
        public AnimationClip animation;
        public float speedAnimation = 1;
    }

    public delegate void AnimationHandle();


    /// <summary>
    /// Must be called before states run: it sets the run speed factor to 1, starts in the Run state
    /// and caches the controller.
    /// </summary>
    public void Init()
    {
        animationRunSpeed = 1f;
        animationState = Run;
        controller = GetComponentInParent<PlayerController>();
    }


    void Update()
    {
        // With isNotPlayingModel false, a pause freezes everything here, because no state method
        // is called and so no state can change.
        if (!isNotPlayingModel && GameData.Instance.IsPause)
        {
            return;
        }
        if (animationState != null)
        {
            animationState();
        }
    }

    //等待赢得游戏
    public void WaitToWin()
    {
        // Takes effect on the next Run frame, which multiplies this factor into the run clip
        // speed.
        animationRunSpeed = 0.5f;
    }

    public void Run()
    {
        animation.Play(run.animation.name);
        // Example: animationRunSpeed 1 with speedAnimation 1.2 gives 1.2, and after WaitToWin the
        // same clip runs at 0.6.
        speed_Run = animationRunSpeed * this.run.speedAnimation;
        animation[run.animation.name].speed = speed_Run;
        // Returning to run clears any jump, roll or flight state but leaves Enlarge in place.
        if (GameData.Instance.CurPlayerState != PlayerState.Enlarge)
        {
            GameData.Instance.CurPlayerState = PlayerState.Null;
        }
    }

    public void Jump1()
    {
        // An enlarged player cannot jump, so the state drops back to Run without playing the clip.
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
        {
            animationState = Run;
            return;
        }
        animation.Play(jumpUp1.animation.name);
        animation[jumpUp1.animation.name].speed = jumpUp1.speedAnimation;
        GameData.Instance.CurPlayerState = PlayerState.Jump;
        // Runs every frame while jumping. Once the clip is 95% through, both the state method and
        // the player state return to running.
        if (animation[jumpUp1.animation.name].normalizedTime > 0.95f)
        {
            animationState = Run;
            GameData.Instance.CurPlayerState = PlayerState.Null;
        }
    }

    /// <summary>
    /// Same flow as Jump1, using the second jump clip.
    /// </summary>
    public void Jump2()
    {
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
        {
            animationState = Run;
            return;
        }
        animation.Play(jumpUp2.animation.name);
        animation[jumpUp2.animation.name].speed = jumpUp2.speedAnimation;
        GameData.Instance.CurPlayerState = PlayerState.Jump;
        if (animation[jumpUp2.animation.name].normalizedTime > 0.95f)
        {
            animationState = Run;
            GameData.Instance.CurPlayerState = PlayerState.Null;
        }
    }

    /// <summary>
    /// Loops the flying clip until another state is assigned, and does not touch the player state.
    /// </summary>
    public void Fly()
    {
        animation.CrossFade(fly.animation.name);
    }

    public void PreFly()
    {
        animation.Play(preFly.animation.name);
        GameData.Instance.CurPlayerState = PlayerState.PreFly;


        // When the take-off clip is 95% done, switches to Fly and marks the player as flying.
        if (animation[preFly.animation.name].normalizedTime > 0.95f)
        {
            animationState = Fly;
            GameData.Instance.CurPlayerState = PlayerState.Fly;
        }
    }

    public void LastFly()
    {
        animation.Play(lastFly.animation.name);
        GameData.Instance.CurPlayerState = PlayerState.LastFly;
        // Waits for the character to touch ground. Since the state was just set to LastFly,
        // landing always clears it to Null, resumes Run and restores runSpeed from origRunSpeed.
        if (controller.characterController.isGrounded)
        {
            if (GameData.Instance.CurPlayerState != PlayerState.Enlarge)
            {
                GameData.Instance.CurPlayerState = PlayerState.Null;
            }
            animationState = Run;
            GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
        }
    }

    /// <summary>
    /// Cross-fades into the landing loop clip and has no exit condition of its own.
    /// </summary>
    public void LastFlyLoop()
    {
        animation.CrossFade(lastFlyLoop.animation.name);
    }

    /// <summary>
    /// The spring jump cross-fades in and returns to Run at 95%, leaving the player state
    /// untouched.
    /// </summary>
    public void TakeOff()
    {
        animation.CrossFade(springJump.animation.name);

        if (animation[springJump.animation.name].normalizedTime > 0.95f)
        {
            animationState = Run;
        }
    }

    //向左拐
    public void TurnLeft()
    {
        animation.Play(turnLeft.animation.name);
        animation[turnLeft.animation.name].speed = turnLeft.speedAnimation;
        // Returns to Run at 95% of the turn clip. Turns do not touch the player state.
        if (animation[turnLeft.animation.name].normalizedTime > 0.95f)
        {
            animationState = Run;
        }
    }

    //向右拐
    public void TurnRight()
    {
        animation.Play(turnRight.animation.name);
        animation[turnRight.animation.name].speed = turnRight.speedAnimation;
        if (animation[turnRight.animation.name].normalizedTime > 0.95f)
        {
            animationState = Run;
        }
    }

    //滑铲
    public void Roll()
    {
        //如果在变大中转为跑步状态
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
        {
            animationState = Run;
            return;
        }
        // Order matters here. The completion check comes first, so a finished roll returns to Run.
        // The IsPlaying guard then stops later frames from calling Play again and rewriting the
        // state.
        if (animation[roll.animation.name].normalizedTime > 0.95f)
        {
            GameData.Instance.CurPlayerState = PlayerState.Null;
            animationState = Run;
            return;
        }

        if (animation.IsPlaying(roll.animation.name))
            return;

        animation.Play(roll.animation.name);
        // RollObstacle reads this Roll state to let the player pass under it.
        GameData.Instance.CurPlayerState = PlayerState.Roll;
    }

    //滑铲
    public void XiaHua()
    {
        //如果在变大中转为跑步状态
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
        {
            animationState = Run;
            return;
        }
        // Same flow as Roll with its own clip. It also reports the Roll state, so roll obstacles
        // are passed during it too.
        if (animation[xiaHua.animation.name].normalizedTime > 0.95f)
        {
            GameData.Instance.CurPlayerState = PlayerState.Null;
            animationState = Run;
            return;
        }

        if (animation.IsPlaying(xiaHua.animation.name))
        {
            return;
        }

        animation.Play(xiaHua.animation.name);
        GameData.Instance.CurPlayerState = PlayerState.Roll;
    }

    //随机死亡
    public void Dead1()
    {
        // Death clips, like Win and StandUp, have no exit condition: the state stays until
        // something else assigns animationState.
        animation.Play(dead1.animation.name);
    }

    public void Dead2()
    {
        animation.Play(dead2.animation.name);
    }

    //开始动画
    public void Opening()
    {
        animation.Play(opening.animation.name);
        // Uses a threshold above 1 instead of 0.95, so StandUp starts only after the opening clip
        // has fully played.
        if (animation[opening.animation.name].normalizedTime > 1f)
        {
            animationState = StandUp;
        }
    }

    //赢得游戏
    public void Win()
    {
        animation.Play(win.animation.name);
    }

    public void StandUp()
    {
        // Final state after Opening. It keeps playing the stand-up clip with no handover.
        animation.Play(standUp.animation.name);
    }

    /// <summary>
    /// Skill and attack clips return to Run at 95%. Unlike jumps, they ignore Enlarge and leave the
    /// player state alone.
    /// </summary>
    public void JiNeng1()
    {
        animation.Play(jiNeng1.animation.name);
        if (animation[jiNeng1.animation.name].normalizedTime > 0.95f)
        {
            animationState = Run;
            return;
        }
    }

    public void JiNeng2()
    {
        animation.Play(jiNeng2.animation.name);
        if (animation[jiNeng2.animation.name].normalizedTime > 0.95f)
        {
            animationState = Run;
            return;
        }
    }

    public void GongJi1()
    {
        animation.Play(gongJi1.animation.name);
        if (animation[gongJi1.animation.name].normalizedTime > 0.95f)
        {
            animationState = Run;
            return;
        }
    }
}
