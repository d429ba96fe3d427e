/*
 * Shows and hides the run's pause panel and its quit prompt, and keeps GameBackClickManage's
 * current and previous ShowType in step with what is on screen. Show raises GameData's pause flag,
 * moves input to the Dialog event layer and fades in the black backdrop. Continuing hides the
 * panel and hands over to GameResumeBox, and confirming the quit loads "UIScene" through
 * LoadingPage. Instance is set only in Init, so Init has to run before other code reads it.
 */
using UnityEngine;

/// <summary>
/// The run's pause box, with its quit prompt. Closing it runs the resume countdown
/// (GameResumeBox); quitting leaves the run for the menu scene.
/// </summary>
public class PauseBox : MonoBehaviour
{
    public static PauseBox Instance;

    public GameObject QuitGameBox;

    /// <summary>
    /// Passed as the timing argument to both ShowBlackBG and HideBlackBG, so showing and hiding the
    /// backdrop use the same value.
    /// </summary>
    private float playTime = 0.4f;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        GameData.Instance.IsPause = true;
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.PauseBox;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Game;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
        // The quit prompt is switched off every time, so the pause box always opens without it,
        // even if it was left active before.
        QuitGameBox.SetActive(false);
        gameObject.SetActive(true);
        BlackBGGameScene.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
    }

    /// <summary>
    /// The run stays paused; the countdown that follows unpauses it.
    /// </summary>
    public void Hide()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.PauseBox;
        BlackBGGameScene.Instance.HideBlackBG(playTime);
        gameObject.SetActive(false);
    }

    public void HideQuitGameBox()
    {
        // Only the current type returns to PauseBox, and PreType is left unchanged.
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.PauseBox;
        QuitGameBox.SetActive(false);
    }

    void ContinueOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        GameResumeBox.Instance.Show();
    }

    void QuitOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.GameQuitBox;
        QuitGameBox.SetActive(true);
    }

    void SureQuitOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        LoadingPage.Instance.LoadScene("UIScene");
    }

    void CancleQuitOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        HideQuitGameBox();
    }
}
