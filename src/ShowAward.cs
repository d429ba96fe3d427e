using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The awards of the stars won in a level (LevelData's AwardStar), added to the player as they
/// show. Closing it lets the results go on (ScoreBox.isGetAward).
/// </summary>
public class ShowAward : MonoBehaviour
{
    public static ShowAward Instance;

    /// <summary>
    /// One row a star, each with Award0.. children holding an Icon and a Count.
    /// </summary>
    public List<Transform> AwardGOList;

    private float playTime = 0.4f;

    public void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows and adds the awards of the stars firstStar..lastStar.
    /// </summary>
    public void Show(int firstStar, int lastStar)
    {
        int level = PlayerData.Instance.GetSelectedLevel();
        for (int i = 0; i < AwardGOList.Count; i++)
        {
            AwardGOList[i].gameObject.SetActive(i + 1 >= firstStar && i + 1 <= lastStar);
        }
        for (int star = firstStar; star <= lastStar; star++)
        {
            // "item=name=sprite=count|...", the item named as PlayerData names it.
            string[] awardItemArr = LevelData.Instance.GetLevelAwardStarStr(star, level).Split('|');
            for (int i = 0; i < awardItemArr.Length; i++)
            {
                string[] awardArr = awardItemArr[i].Split('=');
                int count = int.Parse(awardArr[3]);
                Transform award = AwardGOList[star - 1].FindChild("Award" + i);
                award.FindChild("Icon").GetComponent<tk2dSprite>().SetSprite(awardArr[2]);
                award.FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + count;
                PlayerData.Instance.AddItemNum(awardArr[0], count);
            }
        }
        PlayerData.Instance.SaveData();

        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ShowAward;
        GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.ScoreBox;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetAward);
        gameObject.SetActive(true);
        BlackBGGameScene.Instance.ShowBlackBG(40, playTime, 0.5f, EventLayer.UI);
    }

    public void Hide()
    {
        ScoreBox.Instance.isGetAward = true;
        GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Null;
        BlackBGGameScene.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
        gameObject.SetActive(false);
    }

    void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }
}
