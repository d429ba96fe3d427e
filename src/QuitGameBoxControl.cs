/*
 * Slides a quit-confirmation box down into view over a dimmed background, and slides it back up
 * when it is dismissed. Show puts the box at hidePos before activating it, so the tween always
 * starts from the same point. Hide starts the reverse tween, and its OnComplete calls HideCall,
 * which deactivates the object only after the slide ends. The other exit path calls Exit on the
 * pay manager and then quits the application.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Core;
using UnityEngine;

public class QuitGameBoxControl : UIBoxBase
{
    private float playTime = 0.4f;
    /// <summary>
    /// Start and end point of the slide: Show tweens from here to (0,80,0), and Hide tweens back
    /// here.
    /// </summary>
    private Vector3 hidePos = new Vector3( 0f,800f,0f);

    public override void Init( )
    {
    }

    public override void Show( )
    {
        transform.localPosition = hidePos;
        gameObject.SetActive( true);
        BlackBGControl.Instance.ShowBlackBG( 9,playTime,0.5f,EventLayer.UI);
        // EaseOutBack overshoots the target slightly before it settles.
        HOTween.To( transform,playTime,new TweenParms().Prop("localPosition",new Vector3(0f,80f,0f)).Ease(EaseType.EaseOutBack));
    }

    public override void Hide( )
    {
        BlackBGControl.Instance.HideBlackBG( playTime);
        UIController.Instance.Hide( UIBoxType.QuitGameBox);
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        // The object stays active while this tween runs, and HideCall switches it off at the end.
        HOTween.To( transform,playTime,new TweenParms().Prop("localPosition",hidePos).Ease(EaseType.EaseInBack).OnComplete(HideCall));
    }

    public override void BackOnClick()
    {
        // Presses are ignored while the show or hide tween is still running, so a second Hide
        // cannot start on top of the first.
        if( HOTween.IsTweening( transform))
        {
            return ;
        }
        AudioManger.Instance.PlaySound( AudioManger.SoundName.ButtonClick);
        Hide();
    }

    private void HideCall( )
    {
        gameObject.SetActive( false);
    }

    private void CancleQuitOnClick()
    {
        // Unlike BackOnClick, this path does not check for a running tween.
        AudioManger.Instance.PlaySound( AudioManger.SoundName.ButtonClick);
        Hide();
    }

    private void SureQuitOnClick()
    {
        // Exit is called before Application.Quit so the pay manager runs first.
        PayBuild.PayBuildPayManage.Instance.Exit();
        Application.Quit();
    }
}
