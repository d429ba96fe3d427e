/*
 * A single stage entry in the list draws its number, name, mission icon, strength cost and earned
 * stars, and it chooses one of three challenge states. Levels before the current challenge level
 * get state 2, and all others get state 0. The panel later raises the current level to state 1
 * through SetCurrentChange. A click is handled only where the state's parent collider was enabled.
 * It either sends the player to buy strength or records the level and opens its info box.
 */
using UnityEngine;
using Holoville.HOTween;
/// <summary>
/// 副本 子Item 脚本
/// </summary>
public class DuplicateItem : MonoBehaviour {

    public Transform itemIcon;
    public Transform itemStars;
    public EasyFontTextMesh itemLevelId;
    public EasyFontTextMesh itemLevelName;
    public EasyFontTextMesh itemExpendPower;

    public GameObject[] itemChallenge;
    public tk2dSprite iconBG;
    
    private int ThisLevelId;
    private int stars;
    private int thisLevelStrength;

    /// <summary>
    /// 副本Item 初始化
    /// </summary>
    /// <param name="levelid">关卡Id</param>
    /// <param name="star">当前Item 具体有几颗星</param>
    public void Init(int levelid,int star)
    {
        ThisLevelId = levelid;
        stars = star;
        // Cached so OnClick can compare against the player's strength without another lookup.
        thisLevelStrength = LevelData.Instance.GetExpendPower(ThisLevelId);


        // Turns on the first star children and hides the rest, e.g. star=2 with three children
        // shows the first two; values above the child count just show all of them.
        for (int i = 0; i < itemStars.childCount; i++)
        {
            if (i < stars)
            {
                itemStars.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                itemStars.GetChild(i).gameObject.SetActive(false);
            } 
        }


         
        // The icon comes from the level's mission, so it needs a matching entry in MissionData as
        // well as in LevelData.
        itemIcon.GetComponent<tk2dSprite>().SetSprite(MissionData.Instance.GetMissionIcon(LevelData.Instance.GetMissionId(ThisLevelId)));//设置关卡图片
        
        itemLevelId.text = "第" + ThisLevelId + "关";//设置关卡id
        
        itemLevelName.text = LevelData.Instance.GetName(ThisLevelId);//设置关卡名称

        itemExpendPower.text = thisLevelStrength.ToString();//设置关卡消耗

        // Levels below the current challenge level get state 2 and the gold palette. The current
        // level and later ones get state 0 and the blue palette until SetCurrentChange runs.
        if (levelid < PlayerData.Instance.GetCurrentChallengeLevel())
        {
            ChangeChallenge(2);
            iconBG.SetSprite("challenge_bg");
            itemLevelId.FontColorBottom = new Color(1, 0.83f, 0.365f);
            itemLevelId.FontColorTop = new Color(1, 0.83f, 0.365f);
            itemLevelId.OutlineColor = new Color(0.38f, 0.2f, 0.095f);
        }
        else
        {
            ChangeChallenge(0);
            iconBG.SetSprite("weikaitong_bg");
            itemLevelId.FontColorBottom = new Color(0.275f, 0.83f, 1);
            itemLevelId.FontColorTop = new Color(0.275f, 0.83f, 1);
            itemLevelId.OutlineColor = new Color(0.058f, 0.172f, 0.5f);
        }
    }

    /// <summary>
    /// 设置当前副本Item为挑战中
    /// </summary>
    public void SetCurrentChange()
    {
    	// It relies on Init having run first and overrides the state and colours that Init set.
    	ChangeChallenge(1);
    	iconBG.SetSprite("challenge_again_bg");
        itemLevelId.FontColorBottom = new Color(0.63f, 1, 0);
        itemLevelId.FontColorTop = new Color(0.63f, 1, 0);
        itemLevelId.OutlineColor = new Color(0.075f, 0.34f, 0);
    }
    /// <summary>
    /// 更改挑战模式
    /// </summary>
    /// <param name="index"></param>
    void ChangeChallenge(int index)
    {
        // Every state object is hidden and every parent collider is turned off before one is
        // chosen, so exactly one state stays visible.
        for (int i = 0; i < itemChallenge.Length; i++)
        {
        	itemChallenge[i].SetActive(false);
        	itemChallenge[i].transform.parent.collider.enabled = false;
        }
        
        // Index 0 keeps its collider off, so entries in that state can't be clicked; index must be
        // within the itemChallenge array.
        if(index>0)
        {
        	itemChallenge[index].transform.parent.collider.enabled = true;
        }
        itemChallenge[index].SetActive(true);
    }

    /// <summary>
    /// 副本Item 具体内容点击事件
    /// </summary>
    public void OnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        int curStrength=PlayerData.Instance.GetStrength();
        
        // Strength is only checked here and not deducted; when it is too low the strength purchase
        // box opens instead of the level info box.
        if (curStrength<thisLevelStrength)
        {
            DuplicateBoxManage.Instance.AddStrengthBtn();
            return;        
        }
        PlayerData.Instance.SetSelectedLevel(ThisLevelId);
        UIController.Instance.Show(UIBoxType.LevelInfoBox);   
    }
}
