/*
 * Shows the stats and the summon or upgrade controls for one character card, and handles its
 * button. Init reads the character's level and table rows, then fills the name, level, skill and
 * three stat bars. It then picks one of three button states: summon when the level is 0, upgrade
 * below the maximum level, or a full-level tag. UpgradeOnClick charges the cost type and amount
 * that Init cached, so Init must run before the button is pressed. Summoning spends the currency
 * and advances the stored character state; upgrading passes the id to UpgradePart and switches the
 * window to it.
 */
using UnityEngine;
using Holoville.HOTween;

public class ModelInfo : MonoBehaviour
{

    public ModelBox modelBox;            // 所属窗口

    public EasyFontTextMesh nameText;     // 角色名称绘制控件
    public EasyFontTextMesh LVText;       // 等级值绘制控件
    public EasyFontTextMesh skillText;    // 角色技能描述
    public EasyFontTextMesh skillPercent; // 角色技能百分比
    public TextMesh upgradeTips;         // 升级提示

    public tk2dSprite upgradeText;        // 召唤or升级 绘制控件
    public BoxCollider upgradeBtn;       // 按钮碰撞盒

    public UpgradePart upgradePart;      // 升级界面  

    public tk2dSprite upgradeTypeSprite; // 类型 显示控件
    public tk2dTextMesh upgradeCountText;// 消费数量 显示控件

    public GameObject UpgradeBtObj;      // 召唤/升级 按钮父物体
    public GameObject ManjiObj;          // 满级 标签父物体

    public Transform hpFront;            // 血量 转换控件
    public Transform attackFront;        // 攻击 转换控件
    public Transform protectFront;       // 回复 转换控件

    /// <summary>
    /// The id the player owns. modelShowId is the table row actually displayed, and Init sets it to
    /// modelId + 1 for an unsummoned character.
    /// </summary>
    public int modelId;                    // 角色ID
    public int modelShowId;                // 角色现实ID

    private int level;                   // 当前角色等级
    private int maxLevel;                // 角色最大等级
    private int upgradeCount;            // 角色升级所需的数量
    private string upgradeType;          // 角色升级消费的类型

    /// <summary>
    /// Id whose voice clip was played last, so Init can stop it before playing the new one; it
    /// starts at 101 until the first clip plays.
    /// </summary>
    public int preModelShowId = 101;         // 上一次展示的ID

    /// <summary>
    /// 卡片信息的初始化
    /// </summary>
    /// <param name="Id">卡片ID</param>
    public void Init(int Id)
    {
        modelId = Id;
        level = IDTool.GetLevel(modelId);

        // 强化级数为0的角色确认召唤，则在召唤界面依然显示该级数的角色信息
        if (level == 0)
        {
            // An unsummoned card shows the next row's data, e.g. modelId 300 displays row 301, so
            // the summon screen previews what the player will get.
            modelShowId = modelId + 1;
        }
        else
        {
            modelShowId = modelId;
        }

        // For a summon this is the cost of modelShowId itself; the upgrade branch below replaces
        // it with the next row's cost.
        upgradeType = ModelData.Instance.GetUpgradeType(modelShowId);
        upgradeCount = ModelData.Instance.GetUpgradeCount(modelShowId);

        // 读表获得卡片信息and设置属性值
        nameText.text = ModelData.Instance.GetName(modelShowId);
        LVText.text = "LV." + ModelData.Instance.GetLevel(modelShowId);
        skillText.text = ModelData.Instance.GetSkill(modelShowId);

        // The table gives a ratio: 0.15 becomes 15 and shows as "+15%". The int cast drops any
        // fraction, and a ratio of 0 leaves the text empty.
        float proportion = ModelData.Instance.GetSkillProportion(modelShowId);
        if (proportion != 0)
        {
            proportion *= 100;
            skillPercent.text = "+" + (int) proportion + "%";
        }
        else
        {
            skillPercent.text = string.Empty;
        }


        maxLevel = ModelData.Instance.GetMaxLevel(modelShowId);

        // 注意Model的Prefab一定要有足够多的格子数量
        // 但是会隐藏掉数据对应的格子表里没有的格子数
        SetStep(hpFront, IDTool.GetHPStep(ModelData.Instance.GetHP(modelShowId)));
        SetStep(attackFront, IDTool.GetAttackStep(ModelData.Instance.GetAttack(modelShowId)));
        SetStep(protectFront, IDTool.GetProtectStep(ModelData.Instance.GetProtect(modelShowId)));

        // 如果是召唤界面
        if (level == 0)
        {
            UpgradeBtObj.SetActive(true);
            ManjiObj.SetActive(false);
            upgradeText.SetSprite("work_zaohuan");
            upgradeTips.gameObject.SetActive(false);
            upgradeBtn.enabled = true;
            upgradeTypeSprite.gameObject.SetActive(true);
            upgradeCountText.text = upgradeCount.ToString();
            // 判断升级类型
            if (upgradeType.CompareTo("Coin") == 0)
            {
                upgradeTypeSprite.SetSprite("golden");
            }
            else if (upgradeType.CompareTo("Jewel") == 0)
            {
                upgradeTypeSprite.SetSprite("jewel");
            }
            else if (upgradeType.CompareTo("Money") == 0)
            {
                upgradeTypeSprite.gameObject.SetActive(false);
                upgradeText.transform.localPosition = Vector3.zero;
            }
        }
        else if (level != maxLevel)
        {
            // An upgrade charges the next row's cost, so the cached type and count are replaced
            // here; UpgradeOnClick reads these values.
            upgradeType = ModelData.Instance.GetUpgradeType(modelShowId + 1);
            upgradeCount = ModelData.Instance.GetUpgradeCount(modelShowId + 1);
            upgradeTypeSprite.gameObject.SetActive(true);
            if (upgradeType.CompareTo("Coin") == 0)
            {
                upgradeTypeSprite.SetSprite("golden");
            }
            else if (upgradeType.CompareTo("Jewel") == 0)
            {
                upgradeTypeSprite.SetSprite("jewel");
            }
            upgradeCountText.text = upgradeCount.ToString();
            UpgradeBtObj.SetActive(true);
            ManjiObj.SetActive(false);
            upgradeText.SetSprite("word_upgrade");
            // Shows how many levels remain, e.g. level 2 of maxLevel 5 shows 3.
            upgradeTips.text = (maxLevel - level).ToString();
            upgradeTips.gameObject.SetActive(true);
            upgradeBtn.enabled = true;
        }
        else
        {
            UpgradeBtObj.SetActive(false);
            ManjiObj.SetActive(true);
            upgradeTips.gameObject.SetActive(false);
            upgradeBtn.enabled = false;
        }

        // The voice clip plays only when the model box is the current box and isAoteJiaZhu is off.
        // Otherwise Init returns here and preModelShowId is left unchanged.
        if (UIController.Instance.curBoxType != UIBoxType.ModelBox)
        {
            return;
        }

        if (AoteJiaZhuBoxControl.Instance.isAoteJiaZhu)
        {
            return;
        }

        // Stops the previous card's clip before playing this one, then records this id for the
        // next call.
        AudioManger.Instance.StopSoundByName(ModelData.Instance.GetAudioName(preModelShowId));
        AudioManger.Instance.PlaySoundByName(ModelData.Instance.GetAudioName(modelShowId));

        preModelShowId = modelShowId;
    }

    /// <summary>
    /// 设置卡片信息属性
    /// </summary>
    /// <param name="frontParent">绘制格子</param>
    /// <param name="num">绘制格数</param>
    private void SetStep(Transform frontParent, int num)
    {
        // Shows the first num children and hides the rest. For example, five cells with num 3
        // leave cells 0 to 2 visible; a num above the child count shows them all.
        for (int i = 0; i < frontParent.childCount; i++)
        {
            frontParent.GetChild(i).gameObject.SetActive(i < num);
        }
    }

    /// <summary>
    /// 升级按钮响应
    /// </summary>
    private void UpgradeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        // 召唤
        if (level == 0)
        {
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

            // 满足召唤条件
            // 更新角色
            modelId++;
            PlayerData.Instance.UpdateModelState(modelId);

            // Integer division, e.g. 40 rows give 8. When that result is greater than the number
            // of stored model states, the aoteJiazhu object is shown; otherwise it is hidden.
            if (ModelData.Instance.GetDataRow()/5 > PlayerData.Instance.GetModelState().Length)
            {
                ModelBox.Instance.aoteJiazhu.gameObject.SetActive(true);
            }
            else
            {
                ModelBox.Instance.aoteJiazhu.gameObject.SetActive(false);
            }

            // 统计数据:召唤奥特曼
            CollectInfoEvent.SendEvent(
                CollectInfoEvent.EventType.Upgrade_aoteman,
                new string[] { "召唤奥特曼情况", ModelData.Instance.GetName(modelId) + "_" + modelId });
        }
        // 升级
        else
        {
            // 初始化 修改显示界面
            upgradePart.Init(modelId);
            modelBox.ChangeToUpgradePart();
        }
    }


    /// <summary>
    /// 购买钻石回调事件
    /// </summary>
    /// <param name="result">购买是否成功</param>
    private void BuyJewelCallBack(string result)
    {
        // Only the exact string Success credits 200 jewels; any other result just logs.
        if (result.CompareTo("Success") == 0)
        {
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
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 10000); 
            
        }
        else
        {
            Debug.Log("支付失败");
        }
    }
}
