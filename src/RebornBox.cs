using UnityEngine;

/// <summary>
/// The offer to revive after death: revive runs on with 2 HP (GameData.Reborn), give up or the
/// back key ends the run (GameData.Loss).
/// </summary>
public class RebornBox : MonoBehaviour
{
    public static RebornBox Instance;

    private float playTime = 0.4f;

    public void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// Death locked the back key; the box opens it again for giving up.
    /// </summary>
    public void Show()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.RebornBox;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        gameObject.SetActive(true);
        BlackBGGameScene.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
    }

    public void Hide()
    {
        BlackBGGameScene.Instance.HideBlackBG(playTime);
        gameObject.SetActive(false);
    }

    void RebornOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.PauseBox;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
        GameData.Instance.Reborn();
    }

    void GiveUpOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
        GameData.Instance.Loss();
    }
}
