/*
 * A stage-selection panel builds one list entry per LevelData row and keeps a live display of the
 * player's strength. Init fills a scrollable column from a prefab, hands each entry its star count
 * and marks the current challenge level with an animated finger. It also publishes the panel
 * through the static Instance that the entries call back into. OnEnable and OnDisable keep a
 * PlayerData strength subscription only while the panel is active, and changes are animated as a
 * count-up. Show slides the panel in from an off-screen position and scrolls toward the current
 * level, while Hide slides it out and then deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class DuplicateBoxManage : UIBoxBase
{
    /// <summary>
    /// 关卡数量
    /// </summary>
    private int itemCount=6;
    /// <summary>
    /// Set in Init; DuplicateItem.OnClick uses it to open the strength purchase box, so Init must
    /// run before any entry is clicked.
    /// </summary>
    public static DuplicateBoxManage Instance;
    public tk2dUIScrollableArea scrollArea;
    
    public Transform itemParent;//item具体生成的 Transform
    
    private int[] levelStarState;//从 存储关卡状态里面拿的 数组
    private List<GameObject> duplicateItem = new List<GameObject>();//副本Item 创建之后存储的池子

    #region 体力装

    public EasyFontTextMesh curStrngthText;
    public GameObject AddBtnObj;
    public Transform finger;
    
    private Object duplicateItemPrefab;
    private int currenChallengeLevel;

    /// <summary>
    /// Public because HOTween animates this field by its name "curStrength"; renaming it or making
    /// it private breaks the count-up tween.
    /// </summary>
    public int curStrength;
    #endregion

    private float playTime=0.3f;
    private Vector3 hidePos=new Vector3(500,0,0);

    public override void Init()
    {
        Instance = this;
        finger.gameObject.SetActive(false);
        levelStarState = PlayerData.Instance.GetLevelStarState();
        currenChallengeLevel = PlayerData.Instance.GetCurrentChallengeLevel();
      
        itemCount = LevelData.Instance.GetDataRow();

        duplicateItemPrefab = Resources.Load("UIScene/DuplicateItem");

        // Level ids are 1-based while the list is 0-based, hence every index is i-1.
        for (int i = 1; i <= itemCount; i++)
        {
            duplicateItem.Add(Instantiate(duplicateItemPrefab) as GameObject);
            duplicateItem[i-1].transform.parent = itemParent;
            duplicateItem[i-1].name = "DuplicateItem" + i;
            //重新设置位置
            duplicateItem[i-1].transform.localPosition = new Vector3(0, -135, 0) * (i-1) + Vector3.up*115;
    

            // Levels with no saved star entry, or any level when the array is null, are shown with
            // zero stars.
            if (levelStarState != null && i<=levelStarState.Length)
            {          
                duplicateItem[i-1].GetComponent<DuplicateItem>().Init(i, levelStarState[i-1]);                
            }
            else
            {
                duplicateItem[i-1].GetComponent<DuplicateItem>().Init(i, 0);                
            }
            //设置当前挑战第几关卡的text参数
            if (i == currenChallengeLevel)
            {
                duplicateItem[i-1].GetComponent<DuplicateItem>().SetCurrentChange();
                // Places the pointer 13 units below the current level's row, using world space so
                // the parent's offset is already included.
                finger.position = new Vector3(finger.position.x, duplicateItem[i-1].transform.position.y-13, 0.3f);
                finger.gameObject.SetActive(true);
                HOTween.To(finger.GetChild(0), 0.5f, new TweenParms().Prop("localPosition", new Vector3(20, -30, 0)).Loops(int.MaxValue, LoopType.Yoyo));
                
            }
        }

        // A visible length of 540 equals four 135-unit rows; the content length grows by one row
        // per level.
        scrollArea.VisibleAreaLength = 540;
        scrollArea.ContentLength = 135 * itemCount;
    }





    void OnEnable()
    {
        curStrength = PlayerData.Instance.GetStrength();
        curStrngthText.text = "X " + curStrength;

        // Subscribed here and removed in OnDisable, so a hidden panel gets no updates and
        // re-enabling does not add a second handler.
        PlayerData.Instance.StrengthChangeEvent += ChangStrengthValu;
    }
    void OnDisable()
    {
        PlayerData.Instance.StrengthChangeEvent -= ChangStrengthValu;
    }
    void ChangStrengthValu(int num)
    {

        // Reads the value back from the label instead of the field, so a new tween starts from the
        // number actually on screen. A label of "X 5" gives " 5", which int.Parse accepts.
        if (curStrngthText.text.Substring(0, 1) == "X")
        {
            curStrength = int.Parse(curStrngthText.text.Substring(1));
            
        }
        else
        {
            curStrength = int.Parse(curStrngthText.text);
        }
        
        if (curStrength == num)
        {
            return;
        }
        // Tweens the integer field toward the new value over one second and rewrites the label on
        // every step, e.g. 5 to 10 counts up through the values in between.
        HOTween.To(this, 1, new TweenParms().Prop("curStrength", num).OnUpdate(() =>
        {
            ChangAnim();
        }));

    }
    void ChangAnim()
    {
        curStrngthText.text = "X " + curStrength;

    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide(); 
        UIController.Instance.Show(UIBoxType.ModelBox);
    }
    public override void Hide()
    {
        playTime = 0.3f;
        // The UIController is notified at once, but the panel is deactivated only in HideCall
        // after the slide ends.
        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", hidePos).OnComplete(HideCall));
        UIController.Instance.Hide(UIBoxType.DuplicateBox);
    }
    void HideCall()
    {
        gameObject.SetActive(false);
    }

    


    public override void Show()
    {
        // Starts off-screen and resets the list scroll offset, so each opening slides in from the
        // same place with the list at its start.
        transform.localPosition = hidePos;
        itemParent.localPosition = new Vector3(0, 0, 0.3f);
        gameObject.SetActive(true);

        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutElastic, 0.01f));
        } else
        {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero));
        }
        int currentLevel = PlayerData.Instance.GetCurrentChallengeLevel();
        // Scrolls so the current level is near the top of the view: with 10 levels and current
        // level 5 the value is 3/6 = 0.5.
        scrollArea.Value = (currentLevel - 2) / (1f * (itemCount - 4));
    }

    /// <summary>
    /// 添加体力按钮
    /// </summary>
    public void AddStrengthBtn()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        UIController.Instance.Show(UIBoxType.StrngthBox);
    }



}

/// <summary>
/// Passes a click from a child button object on to the DuplicateItem it is linked to.
/// </summary>
public class DuplicateClick:MonoBehaviour
{
    public DuplicateItem duplicateItemScript;

    public void Click()
    {
        duplicateItemScript.OnClick();
    }


}
