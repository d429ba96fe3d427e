/// <summary>
/// UpgradePart for 奥特蛋和奥特曼的升级界面
/// </summary>
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class UpgradePart : MonoBehaviour {

    /// <summary>
    /// Set on every Init call, so it refers to the panel initialised last and is null before the
    /// first call.
    /// </summary>
    [HideInInspector]
    public static UpgradePart Instance;

    public ModelBox modelBox;       

    public ModelInfo modelInfo;

    public tk2dSprite upgradeText;                          // 召唤or升级 绘制控件
    public BoxCollider upgradeBtn;                          // 按钮碰撞盒
    public TextMesh upgradeTips;                            // 升级提示
    public EasyFontTextMesh origTitle;                      // 升级前 绘制控件             
    public EasyFontTextMesh upgradeTitle;                   // 升级后 绘制控件    

    public GameObject upgradeBtObj;                         // 升级按钮父物体
    public GameObject ManjiObj;                             // 满级 标签父物体              
    public GameObject upgradeFullLevel;                     // 一键满级按钮父物体
    public GameObject upgradeAttribute;                     // 属性显示父物体

    public tk2dSprite upgradeTypeSprite;                    // 类型 显示控件
    public tk2dSprite moneySprite;                          // 钱 显示控件
    public tk2dTextMesh upgradeCountText;                   // 消费数量 显示控件

    public EasyFontTextMesh FullLevelPersentText;            // 显示满级百分比数量
    public EasyFontTextMesh OrigAdditionText;               // 升级前 金币加成控件
    public EasyFontTextMesh UpgradeAdditionText;            // 升级后 金币加成控件


    public Transform hpOrigFront;                           // 原先 血量 转换控件
    public Transform attackOrigFront;                       // 原先 攻击 转换控件
    public Transform protectOrigFront;                      // 原先 回复 转换控件

    public Transform hpUpgradeFront;                        // 升级后 血量 转换控件
    public Transform attackUpgradeFront;                    // 升级后 攻击 转换控件
    public Transform protectUpgradeFront;                   // 升级后 回复 转换控件

    public OneKeyFullLevelBox oneKeyFullLevelBox;                         // 满级二次确认窗体

    private int modelId;                                    // 角色id
    private int level;                                      // 角色等级 
    private int maxLevel;                                   // 角色满级id 
    private int upgradeCount;                               // 角色升级消费
    private string upgradeType;                             // 角色升级类型
    /// <summary>
    /// Read per series: Init passes modelId / 100, e.g. 305 gives series 3.
    /// </summary>
    private int ManJiPersent;                               // 该系列满级角色数占总数的百分比

    [HideInInspector]
    public tk2dSprite manjiSpr;

    public void Init(int id)
    {
        Instance = this;

        // The confirm box's hint text is refreshed on each Init.
        oneKeyFullLevelBox.Init();

        modelId = id;

        level = IDTool.GetLevel(modelId);

        ManJiPersent = PlayerData.Instance.GetManJiPercent(modelId / 100);

        maxLevel = ModelData.Instance.GetMaxLevel(modelId);

        // Below the max level, the current and next rows are shown side by side; at the max level
        // only the full-level tag remains.
        if (level != maxLevel)
        {
            // 设置标签 修改按钮类型  
            origTitle.text = "升级前 LV." + level;
            upgradeTitle.text = "升级后 LV." + (level + 1);
            // Coin bonus ratios are written as percent text, e.g. a ratio of 0.1 is written as 10
            // followed by %.
            OrigAdditionText.text = (ModelData.Instance.GetCoinAddPercent(modelId)*100) + "%";
            UpgradeAdditionText.text = (ModelData.Instance.GetCoinAddPercent(modelId + 1)*100) + "%";
            // The upgrade cost comes from the next row, modelId + 1, and is cached for
            // UpgradeOnClick.
            upgradeType = ModelData.Instance.GetUpgradeType(modelId + 1);
            upgradeCount = ModelData.Instance.GetUpgradeCount(modelId + 1);

            upgradeText.transform.parent.localPosition = new Vector3(-115,-105,0);
            upgradeText.SetSprite("word_upgrade");
            // Levels left, e.g. level 2 with maxLevel 5 shows 3.
            upgradeTips.text = (maxLevel - level).ToString();
            upgradeTips.gameObject.SetActive(true);
            upgradeBtn.enabled = true;

            upgradeFullLevel.SetActive(true);
            upgradeAttribute.SetActive(true);
            upgradeBtObj.SetActive(true);
            ManjiObj.SetActive(false);
            FullLevelPersentText.text = ManJiPersent + "% 小伙伴已满级";
            // 初始化属性值
            SetStep(hpOrigFront, IDTool.GetHPStep(ModelData.Instance.GetHP(modelId)));
            SetStep(attackOrigFront, IDTool.GetAttackStep(ModelData.Instance.GetAttack(modelId)));
            SetStep(protectOrigFront, IDTool.GetProtectStep(ModelData.Instance.GetProtect(modelId)));
            SetStep(hpUpgradeFront, IDTool.GetHPStep(ModelData.Instance.GetHP(modelId + 1)),
                ModelData.Instance.GetHP(modelId),ModelData.Instance.GetHP(modelId + 1));
            SetStep(attackUpgradeFront, IDTool.GetAttackStep(ModelData.Instance.GetAttack(modelId + 1)),
                ModelData.Instance.GetAttack(modelId), ModelData.Instance.GetAttack(modelId + 1));
            SetStep(protectUpgradeFront, IDTool.GetProtectStep(ModelData.Instance.GetProtect(modelId + 1)),
                ModelData.Instance.GetProtect(modelId), ModelData.Instance.GetProtect(modelId + 1));

            upgradeText.transform.localPosition = new Vector3(0, 6, 0);

            // 初始化升级消费
            if (upgradeType.CompareTo("Coin") == 0)
            {
                upgradeTypeSprite.SetSprite("golden");
                upgradeTypeSprite.gameObject.SetActive(true);
                moneySprite.gameObject.SetActive(false);
                upgradeCountText.text = upgradeCount.ToString();
            }
            else if (upgradeType.CompareTo("Jewel") == 0)
            {
                upgradeTypeSprite.SetSprite("jewel");
                upgradeTypeSprite.gameObject.SetActive(true);
                moneySprite.gameObject.SetActive(false);
                upgradeCountText.text = upgradeCount.ToString();
            }
            else
            {
                upgradeTypeSprite.gameObject.SetActive(false);
                moneySprite.gameObject.SetActive(true);
                moneySprite.SetSprite(ModelData.Instance.GetUpgradeTypeSprite(modelId + 1));
            }
        }
        else
        {
            // At full level the tag is moved to y -230 and pulsed by ManjiEffect, while the
            // button, the one-key button and the attributes are hidden.
            ManjiObj.transform.localPosition = new Vector3(0, -230, 0);
            ManjiObj.SetActive(true);
            StartCoroutine("ManjiEffect");
            upgradeBtObj.SetActive(false);
            upgradeTips.gameObject.SetActive(false);
            upgradeBtn.enabled = false;

            upgradeFullLevel.SetActive(false);
            upgradeAttribute.SetActive(false);
            upgradeTypeSprite.gameObject.SetActive(false);
            moneySprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pops the tag to 1.6 scale in 0.1 s, waits 0.6 s from the start of the pop, then eases back
    /// to 1 over 0.4 s.
    /// </summary>
    IEnumerator ManjiEffect()
    {
        manjiSpr = ManjiObj.transform.GetComponent<tk2dSprite>();
        HOTween.To(manjiSpr, 0.1f,
              new TweenParms().Prop("scale", new Vector3(1.6f, 1.6f, 1.6f)).Ease(EaseType.EaseOutBack)
            );
        yield return new WaitForSeconds(0.6f);
        HOTween.To(manjiSpr, 0.4f,
              new TweenParms().Prop("scale", Vector3.one).Ease(EaseType.EaseOutBack)
            );
    }

    /// <summary>
    /// 设置卡片属性
    /// </summary>
    /// <param name="frontParent">绘制格子</param>
    /// <param name="num">绘制格数</param>
    private void SetStep (Transform frontParent,int num,float beforeUpdate = 0,float afterUpdate = 0)
    {
        // Handles every child except the last. Each is reset to y 0 and shown only below index num
        // - 1. Any FlashEffect left from a previous Init is removed and the colour is set back to
        // white.
        for (int i = 0; i < frontParent.childCount - 1; i++)
        {
            frontParent.GetChild(i).localPosition = new Vector3(frontParent.GetChild(i).localPosition.x,0,0);
            frontParent.GetChild(i).gameObject.SetActive(i < num - 1);
            if (frontParent.GetChild(i).GetComponent<FlashEffect>())
            {
                 Destroy(frontParent.GetChild(i).GetComponent<FlashEffect>());
                frontParent.GetChild(i).GetComponent<tk2dSprite>().color = Color.white;   
            }
        }

        // When num goes past the last index, the last child is hidden and no cell is highlighted,
        // e.g. six children with num 7 show cells 0 to 4 only.
        if (num > frontParent.childCount - 1)
        {
            frontParent.GetChild(frontParent.childCount - 1).gameObject.SetActive(false);
            return;
        }
        // A stat that grows has its top cell, index num - 1, lowered by one unit and given a
        // FlashEffect. The original bars pass 0 and 0, so they never flash.
        if (afterUpdate - beforeUpdate > 0)
        {
            frontParent.GetChild(num - 1).localPosition = new Vector3(frontParent.GetChild(num - 1).localPosition.x, -1, 0);
            frontParent.GetChild(num - 1).gameObject.AddComponent<FlashEffect>();
        }
        // The top cell is switched on last, e.g. num 3 shows cells 0 and 1 from the loop plus cell
        // 2 here.
        frontParent.GetChild(num - 1).gameObject.SetActive(true);
    }

    public void UpgradeToFullLevel()
    {
        // The id is rebuilt from its hundreds part plus maxLevel, e.g. modelId 302 with maxLevel 5
        // becomes 305.
        modelId = (modelId / 100) * 100 + maxLevel;
        PlayerData.Instance.UpdateModelState(modelId);

        // Running Init again redraws the panel for the new id.
        Init(modelId);
    }

    /// <summary>
    /// 升级函数
    /// </summary>
    private void UpgradeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
    
        // 判断消费类型
        if (upgradeType.CompareTo("Coin") == 0)
        {
            // 需求 > 拥有 toast
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin))
            {
                GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);

                return;
            }

            PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Coin, upgradeCount);
        }
        else if (upgradeType.CompareTo("Jewel") == 0)
        {
            // 需求 > 拥有
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel))
            {
                GiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);

                return;
            }

            PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, upgradeCount);
        }
        else if (upgradeType.CompareTo("Money") == 0)
        {
            Debug.Log("要钱升级啊、、、");
        }

        // 满足升级条件
        // 更新角色
        modelId++;
        PlayerData.Instance.UpdateModelState(modelId);
        // 统计数据:升级奥特曼
        CollectInfoEvent.SendEvent(
            CollectInfoEvent.EventType.Upgrade_aoteman,
            new string[] { "升级奥特曼情况", ModelData.Instance.GetName(modelId) + "_" + modelId });
    }

    private void UpgradeToFullLevelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CoinCollision);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.MagnetBlink);

        // Opening the confirm box charges nothing; payment starts only from SecondSureOnClick.
        oneKeyFullLevelBox.ShowSecondSure(modelId);

        CollectInfoEvent.SendEvent(
            CollectInfoEvent.EventType.OneKeyFullLevel_aoteman,
            new string[] { "用户钻石数", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString() });
    }

    private void SecondSureOnClick()
    {
        oneKeyFullLevelBox.HideSecondSure();
        // The box is hidden first, then payment item 8 is requested; only a Success result reaches
        // UpgradeToFullLevel.
        PayBuild.PayBuildPayManage.Instance.Pay(8,BuyYiJianManjiCallBack);
    }

    private void SecondSureCloseOnClick()
    {
        oneKeyFullLevelBox.HideSecondSure();
    }

    /// <summary>
    /// 购买钻石回调事件
    /// </summary>
    /// <param name="result">购买是否成功</param>
    private void BuyJewelCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            // Only the exact string Success credits 200 jewels; any other result just logs.
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, 200);
        }
        else
        {
            Debug.Log("支付失败");
        }
    }

    /// <summary>
    /// 购买金币回调事件
    /// </summary>
    /// <param name="result">购买是否成功</param>
    private void BuyCoinCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            // Only the exact string Success credits 10000 coins; any other result just logs.
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 10000);
        }
        else
        {
            Debug.Log("支付失败");
        }
    }

    /// <summary>
    /// 购买一键满级
    /// </summary>
    /// <param name="result">购买是否成功</param>
    private void BuyYiJianManjiCallBack(string result)
    {
        // Any result other than Success leaves the character at its current level.
        if (result.CompareTo("Success") == 0)
        {
            UpgradeToFullLevel();   
        }else{
            Debug.Log("支付失败");
        }
    }
}
