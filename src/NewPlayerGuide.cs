/*
 * Runs the tutorial swipe prompts. Show activates the overlay, turns the arrow, loops a hand
 * sliding in the wanted direction and sets the game's pause flag. SlideOnDown and SlideOnUp record
 * where the pointer is pressed and released and classify the swipe. Only a swipe matching the
 * shown type clears the pause, stops the hand, hides the overlay and passes that move to the
 * player. A matched Jump also ends tutorial mode one second later. Init sets Instance.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class NewPlayerGuide : MonoBehaviour
{
    public static NewPlayerGuide Instance;
    public GameObject GuideObj;
    public Transform arrow;
    public Transform hand;
    /// <summary>
    /// The move the current prompt waits for; Show sets it and SlideOnUp compares against it.
    /// </summary>
    GuideType guideType;

    Vector3 downPos;
    Vector3 upPos;
    /// <summary>
    /// Arrow angles by index: 3 (0 degrees) for Left, 0 (180) for Right, 1 (90) for Roll, 2 (270)
    /// for Jump.
    /// </summary>
    Vector3[] arrowRotate = new Vector3[4] { new Vector3(0, 0, 180), new Vector3(0, 0, 90), new Vector3(0, 0, 270), Vector3.zero };

    public void Init()
    {
        Instance = this;
    }

    public void Show(GuideType guideType)
    {
        this.guideType = guideType;
        GuideObj.SetActive(true);
        switch (guideType)
        {
            case GuideType.Left: ShowLeftAnimation(); break;
            case GuideType.Right: ShowRightAnimation(); break;
            case GuideType.Jump: ShowJumpAnimation(); break;
            case GuideType.Roll: ShowRollAnimation(); break;
        }
        // Only a matching swipe in SlideOnUp clears this pause.
        GameData.Instance.IsPause = true;
    }

    void ShowLeftAnimation()
    {
        arrow.localRotation = Quaternion.Euler(arrowRotate[3]);
        hand.localPosition = new Vector3(110, -38, 0);
        // Loops int.MaxValue times with Restart, so the hand sweeps 155 units left every 0.8 s
        // until HOTween.Kill(hand) in SlideOnUp.
        HOTween.To(hand, 0.8f, new TweenParms().Prop("localPosition", new Vector3(-45, -38, 0)).Loops(int.MaxValue, LoopType.Restart).Ease(EaseType.Linear));
    }

    void ShowRightAnimation()
    {
        arrow.localRotation = Quaternion.Euler(arrowRotate[0]);
        hand.localPosition = new Vector3(-45, -38, 0);
        HOTween.To(hand, 0.8f, new TweenParms().Prop("localPosition", new Vector3(110, -38, 0)).Loops(int.MaxValue, LoopType.Restart).Ease(EaseType.Linear));
    }

    void ShowRollAnimation()
    {
        arrow.localRotation = Quaternion.Euler(arrowRotate[1]);
        hand.localPosition = new Vector3(32, 38, 0);
        // Roll sweeps 148 units down, and Jump below sweeps up along the same path.
        HOTween.To(hand, 0.8f, new TweenParms().Prop("localPosition", new Vector3(32, -110, 0)).Loops(int.MaxValue, LoopType.Restart).Ease(EaseType.Linear));
    }

    void ShowJumpAnimation()
    {
        arrow.localRotation = Quaternion.Euler(arrowRotate[2]);
        hand.localPosition = new Vector3(32, -110, 0);
        HOTween.To(hand, 0.8f, new TweenParms().Prop("localPosition", new Vector3(32, 38, 0)).Loops(int.MaxValue, LoopType.Restart).Ease(EaseType.Linear));
    }

    void SlideOnDown()
    {
        // Input.mousePosition is in screen pixels, so the 10-unit thresholds below are pixels.
        downPos = Input.mousePosition;
    }

    void SlideOnUp()
    {
        upPos = Input.mousePosition;

        // The angle comes from PlayerController.GetAngle; each branch reads its sign differently,
        // so left and right swipes map the same angle to opposite vertical moves.
        float angle = PlayerController.GetAngle(downPos, upPos);
        // Left is the default, so a tap within 10 pixels, or any swipe that no branch classifies,
        // counts as Left.
        GuideType type = GuideType.Left;

        // Moves are tested on x first. Beyond 10 pixels to the right, an angle in (-45, 45) is
        // Right, 45 or more is Jump, and -45 or less is Roll.
        if (upPos.x - downPos.x > 10)
        {
            if (angle < 45 && angle > -45)
            {
                type = GuideType.Right;
            }
            else if (angle >= 45)
            {
                type = GuideType.Jump;
            }
            else if (angle <= -45)
            {
                type = GuideType.Roll;
            }
        }
        else if (upPos.x - downPos.x < -10)
        {
            // Leftward, the vertical meanings swap: 45 or more is Roll and -45 or less is Jump.
            if (angle < 45 && angle > -45)
            {
                type = GuideType.Left;
            }
            else if (angle >= 45)
            {
                type = GuideType.Roll;
            }
            else if (angle <= -45)
            {
                type = GuideType.Jump;
            }
        }
        else if (upPos.y - downPos.y > 10)
        {
            // Reached only when |dx| is 10 or less, e.g. dx 5 and dy 40; the sign of x decides
            // which angle range means Jump.
            if (upPos.x - downPos.x > 0)
            {
                if (angle > 45 && angle <= 90)
                {
                    type = GuideType.Jump;
                }
                else if (angle <= 45 && angle >= -45)
                {
                    type = GuideType.Right;
                }
            }
            else if (upPos.x - downPos.x < 0)
            {
                if (angle < -45 && angle >= -90)
                {
                    type = GuideType.Jump;
                }
                else if (angle >= -45)
                {
                    type = GuideType.Left;
                }
            }
        }
        else if (upPos.y - downPos.y < -10)
        {
            // Downward swipes mirror this: rightward with an angle in (-90, -45), or leftward in
            // (45, 90), is Roll.
            if (upPos.x - downPos.x > 0)
            {
                if (angle > -90 && angle < -45)
                {
                    type = GuideType.Roll;
                }
                else if (angle >= -45)
                {
                    type = GuideType.Right;
                }
            }
            else if (upPos.x - downPos.x < 0)
            {
                if (angle > 45 && angle < 90)
                {
                    type = GuideType.Roll;
                }
                else if (angle <= 45)
                {
                    type = GuideType.Left;
                }
            }
        }

        // A wrong swipe does nothing; the prompt and the pause stay until the right one.
        if (type == guideType)
        {
            GameData.Instance.IsPause = false;
            HOTween.Kill(hand);
            GuideObj.SetActive(false);
            switch (guideType)
            {
                case GuideType.Left: PlayerController.Instance.SetPlayerInput(PlayerController.DirectionInput.Left); break;
                case GuideType.Right: PlayerController.Instance.SetPlayerInput(PlayerController.DirectionInput.Right); break;
                case GuideType.Jump:
                    PlayerController.Instance.SetPlayerInput(PlayerController.DirectionInput.Up);
                    // Only Jump schedules the end of the tutorial.
                    StartCoroutine("HideNewPlayerGuide"); 
                    break;
                case GuideType.Roll: PlayerController.Instance.SetPlayerInput(PlayerController.DirectionInput.Down); break;
            }
        }
    }

    /// <summary>
    /// After 1 s, clears the new-player flag, re-enables the back key, hides the guide check object
    /// and allows touch input again.
    /// </summary>
    IEnumerator HideNewPlayerGuide()
    {
        yield return new WaitForSeconds(1);
        PlayerData.Instance.SetNewPlayerToFalse();
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        PlayerController.Instance.newPlayerGuideCheck.SetActive(false);
        PlayerController.Instance.isCanTouch = true;
    }
}
