using UnityEngine;
using System.Collections;

/// <summary>
/// The run's results: the score, the run's coins and, after a level win, the stars. The run's
/// coins go to the player, a level won keeps its stars and opens the next level, and the endless
/// best score is kept. The stars' awards (ShowAward) and then the score gift (GamePayBox) come
/// first; the buttons show once the gift box is gone.
/// </summary>
public class ScoreBox : MonoBehaviour
{
    public static ScoreBox Instance;

    public tk2dTextMesh ScoreText;
    public tk2dTextMesh CoinText;
    /// <summary>
    /// Star1..Star3, shown up to the stars won.
    /// </summary>
    public Transform StarTran;
    public GameObject ButtonGroup;

    /// <summary>
    /// Set once the score gift box is gone; the buttons wait for it.
    /// </summary>
    [HideInInspector]
    public bool payBoxHide;

    /// <summary>
    /// Set once the stars' awards are shown.
    /// </summary>
    [HideInInspector]
    public bool isGetAward;

    private float playTime = 0.4f;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Null;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);

        // The hero's coin bonus counts at the end of the run.
        int coin = (int)(GameData.Instance.CollectCoin * GameData.Instance.CoinAddPercent);
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, coin);
        ScoreText.text = ((int)GameData.Instance.ScoreCount).ToString();
        CoinText.text = coin.ToString();

        int star = 0;
        isGetAward = true;
        int level = PlayerData.Instance.GetSelectedLevel();
        if (PlayerData.Instance.IsWuJinGameMode())
        {
            if (GameData.Instance.ScoreCount > PlayerData.Instance.GetWuJinHighestScroe())
            {
                PlayerData.Instance.SetWuJinHighestScroe(GameData.Instance.ScoreCount);
            }
        }
        else if (GameData.Instance.isWin)
        {
            star = MissionState.Instance.MissionAlreadyGet;
            int preStar = PlayerData.Instance.GetLevelStarState(level);
            PlayerData.Instance.SetLevelStarState(level, star);
            if (level == PlayerData.Instance.GetCurrentChallengeLevel())
            {
                PlayerData.Instance.SetCurrentChallengeLevel(level + 1);
            }
            // Only the stars won for the first time bring their awards.
            if (star > preStar)
            {
                isGetAward = false;
                ShowAward.Instance.Show(preStar + 1, star);
            }
        }
        PlayerData.Instance.SaveData();

        StarTran.gameObject.SetActive(GameData.Instance.isWin);
        for (int i = 1; i <= 3; i++)
        {
            StarTran.FindChild("Star" + i).gameObject.SetActive(i <= star);
        }
        gameObject.SetActive(true);
        SetButtonDisable();
        BlackBGGameScene.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
        StartCoroutine("WaitToShowButton");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetButtonDisable()
    {
        payBoxHide = false;
        ButtonGroup.SetActive(false);
    }

    /// <summary>
    /// The score gift waits for the awards to close, the buttons for the gift box to be gone,
    /// which hands the back key on when its hide ends.
    /// </summary>
    IEnumerator WaitToShowButton()
    {
        while (!isGetAward)
        {
            yield return 0;
        }
        GamePayBox.Instance.Show(false);
        while (!payBoxHide || GameBackClickManage.Instance.CurShowType == GameBackClickManage.ShowType.GamePayBox)
        {
            yield return 0;
        }
        ButtonGroup.SetActive(true);
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ScoreBox;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
    }

    void BackMenuOnClick()
    {
        if (!ButtonGroup.activeSelf)
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        LoadingPage.Instance.LoadScene("UIScene");
    }

    void UpgradeOnClick()
    {
        if (!ButtonGroup.activeSelf)
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        GameModelBox.Instance.Show();
    }
}
