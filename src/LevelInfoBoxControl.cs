/*
 * Level briefing box: Show reads the selected level from PlayerData, fills the target, drop and
 * per-star award panels from LevelData strings, and slides in from the right over a black
 * backdrop. The start button deducts the level's strength cost and loads the play scene. Hide and
 * the close or back buttons slide the box out to the left, notifying UIController at once.
 * Deactivation and the return to the UI event layer happen in HideCall, after the slide-out tween
 * completes.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class LevelInfoBoxControl : UIBoxBase
{
    public tk2dSprite TargetIcon;
    public Transform Target;
    public EasyFontTextMesh Desc;
    public List<Transform> DiaoluoGOList;
    public List<Transform> AwardGOList;

    /// <summary>
    /// Set by InitLevelInfoBox before any Set* helper runs; every helper reads it.
    /// </summary>
    private int CurLevel;

    private float playTime = 0.4f;
    private Vector3 hidePos = new Vector3(1000, 0, 0);

    public override void Init()
    {

    }

    public override void Show()
    {
        transform.localPosition = hidePos;

        InitLevelInfoBox();

        this.gameObject.SetActive(true);

        BlackBGControl.Instance.ShowBlackBG(49, playTime, 0.5f, EventLayer.UI);

        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            HOTween.To(this.transform, playTime, new TweenParms()
                .Prop("localPosition", Vector3.zero)
                .Ease(EaseType.EaseOutElastic, 0.0001f));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(this.transform, playTime, new TweenParms()
                .Prop("localPosition", Vector3.zero));
        }
    }


    public override void Hide()
    {
        playTime = 0.4f;
        BlackBGControl.Instance.HideBlackBG(playTime);
        UIController.Instance.Hide(UIBoxType.LevelInfoBox);
        HOTween.To(this.transform, playTime, new TweenParms()
                    .Prop("localPosition", -hidePos)
                    .Ease(EaseType.EaseInOutBack)
                    .OnComplete(HideCall));
    }

    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();       
    }

    void HideCall()
    {
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        this.gameObject.SetActive(false);
    }

    public void InitLevelInfoBox()
    {
        CurLevel = PlayerData.Instance.GetSelectedLevel();

        //设置关卡目标
        SetLevelTarget();
        //设置关卡掉落
        SetLevelDiaoluo();
        //设置关卡奖励
        SetLevelAward();
    }

    void SetLevelTarget()
    {
        string target = LevelData.Instance.GetLevelTargetStr(CurLevel);
        // The target string is "icon:prefix|suffix": the part before ':' names the sprite, and the
        // part after holds the description split around the count. Example: "iconA:Collect |gems"
        // with counts [10, 20, 30] gives the description "Collect 30gems" and star labels X10,
        // X20, X30.
        string[] targetArr = target.Split(':');
        string[] targetDescArr = targetArr[1].Split('|');
        int[] targetCountArr = LevelData.Instance.GetLevelTargetCountArr(CurLevel);

        TargetIcon.SetSprite(targetArr[0]);
        Desc.text = targetDescArr[0] + targetCountArr[2] + targetDescArr[1];

        // Each count goes to the child Star{i+1}, so a Star child must exist for every entry in
        // the count array.
        for (int i = 0; i < targetCountArr.Length; i++)
        {
            Target.FindChild("Star" + (i + 1)).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + targetCountArr[i];
        }
    }

    void SetLevelDiaoluo()
    {
        string diaoluoStr = LevelData.Instance.GetLevelDiaoluoStr(CurLevel);
        // Drops are '|'-separated entries of '='-separated fields, with the icon name in the third
        // field. Exactly six slots are handled: slots past the entry count are hidden and entries
        // beyond the sixth are ignored, so DiaoluoGOList needs at least six elements.
        string[] diaoluoItem = diaoluoStr.Split('|');
        for (int i = 0; i < 6; i++)
        {
            if (i >= diaoluoItem.Length)
            {
                DiaoluoGOList[i].gameObject.SetActive(false);
            }
            else
            {
                DiaoluoGOList[i].gameObject.SetActive(true);
                string[] diaoluoArr = diaoluoItem[i].Split('=');
                string iconName = diaoluoArr[2];
                tk2dSprite diaoluoSprite = DiaoluoGOList[i].GetComponent<tk2dSprite>();
                diaoluoSprite.SetSprite(iconName);
                // The five *_qi_xi icons are scaled to 0.35, golden to 0.9 and all others to 0.7.
                if (iconName.CompareTo("jin_qi_xi") == 0 || iconName.CompareTo("huo_qi_xi") == 0 ||
                    iconName.CompareTo("di_qi_xi") == 0 || iconName.CompareTo("feng_qi_xi") == 0 ||
                    iconName.CompareTo("guang_qi_xi") == 0)
                { diaoluoSprite.scale = new Vector3(0.35f, 0.35f, 0.35f); }
                else if (iconName.CompareTo("golden") == 0)
                { diaoluoSprite.scale = new Vector3(0.9f, 0.9f, 0.9f); }
                else { diaoluoSprite.scale = new Vector3(0.7f, 0.7f, 0.7f); }
            }
        }
    }

    void SetLevelAward()
    {
        // Stars are 1-based here and map to AwardGOList[star - 1].
        for (int i = 1; i <= AwardGOList.Count; i++)
        {
            SetLevelAward(i);
        }
    }

    void SetLevelAward(int star)
    {
        string awardStarStr = LevelData.Instance.GetLevelAwardStarStr(star, CurLevel);
        string[] awardItemArr = awardStarStr.Split('|');
        int levelStarState = PlayerData.Instance.GetLevelStarState(CurLevel);

        GameObject receiveBtGO = AwardGOList[star - 1].FindChild("GetButton").gameObject;
        // The claim button shows for stars already earned: with a star state of 2, stars 1 and 2
        // show it and star 3 does not.
        if (star <= levelStarState)
        {
            receiveBtGO.SetActive(true);
        }
        else
        {
            receiveBtGO.SetActive(false);
        }

        for (int i = 0; i < awardItemArr.Length; i++)
        {
            string[] awardArr = awardItemArr[i].Split('=');
            string iconName = awardArr[2];
            // int.Parse throws if the fourth field is not an integer.
            int iconCount = int.Parse(awardArr[3]);

            // Award children are named from Award0, zero-based, unlike the Star children of the
            // target panel.
            Transform tempTrans = AwardGOList[star - 1].FindChild("Award" + i);

            tk2dSprite icon = tempTrans.FindChild("Icon").GetComponent<tk2dSprite>();
            //设置图标
            icon.SetSprite(iconName);
            string countText;
            // Currency icons (golden, jewel_1 to jewel_3) show the bare number, e.g. 50; all
            // others get an X prefix, e.g. X50.
            if (iconName.CompareTo("jin_qi_xi") == 0 || iconName.CompareTo("huo_qi_xi") == 0 ||
                iconName.CompareTo("di_qi_xi") == 0 || iconName.CompareTo("feng_qi_xi") == 0 ||
                iconName.CompareTo("guang_qi_xi") == 0)
            { countText = "X" + iconCount; icon.scale = new Vector3(0.35f, 0.35f, 0.35f); }
            else if (iconName.CompareTo("golden") == 0)
            { countText = iconCount.ToString(); icon.scale = new Vector3(0.9f, 0.9f, 0.9f); }
            else if (iconName.CompareTo("jewel_1") == 0 || iconName.CompareTo("jewel_2") == 0 || iconName.CompareTo("jewel_3") == 0)
            { countText = iconCount.ToString(); icon.scale = new Vector3(0.45f, 0.45f, 0.45f); }
            else { countText = "X" + iconCount; icon.scale = new Vector3(0.7f, 0.7f, 0.7f); }
            //设置数量
            tempTrans.FindChild("Count").GetComponent<tk2dTextMesh>().text = countText;
        }
    }

    void StartGameBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        int expendPower = LevelData.Instance.GetExpendPower(CurLevel);

        // Strength is deducted before the box hides and the scene load starts.
        PlayerData.Instance.ReduceStrength(expendPower);

        Hide();
        LoadingPage.Instance.LoadScene("PlayGameScene");
    }

    void CloseBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        Hide();
    }
}
