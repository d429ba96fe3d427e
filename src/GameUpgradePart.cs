/*
 * Shows and performs upgrades of a model whose id combines a family and a level, so that id / 100
 * * 100 + level rebuilds an id and id + 1 is the next level. The next level's cost, currency and
 * stats are read from id + 1. Init fills the panel for the current id in one of two ways. Below
 * maximum it shows a before/after comparison with a price. At maximum it shows a full-level badge
 * with a pop animation. A click pays in coin or jewel and steps the id by one through
 * UpgradeModel. The one-key path asks for confirmation, calls the payment manager and jumps
 * straight to the family's top level. Both paths re-run Init with the new id, so the panel matches
 * the stored id.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using PayBuild;

public class GameUpgradePart : MonoBehaviour
{
    /// <summary>
    /// Assigned on every Init call rather than in Awake.
    /// </summary>
    [HideInInspector]
    public static GameUpgradePart Instance;
    public GameModelBox modelBox;
    public tk2dSprite upgradeText;
    public BoxCollider upgradeBtn;
    public TextMesh upgradeTips;
    public EasyFontTextMesh origTitle;
    public EasyFontTextMesh upgradeTitle;
    public EasyFontTextMesh OrAdditionText;
    public EasyFontTextMesh UpAdditionText;
    public GameObject upgradeFullLevel;
    public GameObject ManjiObj;
    public GameObject upgradeUpgradeGObj;
    public GameObject upgradeAttribute;
    public tk2dSprite upgradeTypeSprite;
    public tk2dSprite moneySprite;
    public tk2dTextMesh upgradeCountText;
    public EasyFontTextMesh FullLevelPersentText;
    public GameOneKeyFullLevelBox gameOneKeyFullLevelBox;
    /// <summary>
    /// Rows of step markers for the current (Orig) and next-level (Upgrade) stats, filled by
    /// SetStep.
    /// </summary>
    public Transform hpOrigFront;
    public Transform attackOrigFront;
    public Transform protectOrigFront;
    public Transform hpUpgradeFront;
    public Transform attackUpgradeFront;
    public Transform protectUpgradeFront;
    /// <summary>
    /// Current model id: UpgradeModel adds 1 to it and UpgradeToFullLevel sets it to the family's
    /// top id.
    /// </summary>
    private int modelId;
    private int level;
    /// <summary>
    /// Compared with level, so it is a level number, not an id; UpgradeToFullLevel adds it to the
    /// family base.
    /// </summary>
    private int maxLevel;
    /// <summary>
    /// Price and currency of the next level, read from modelId + 1 in Init and spent by
    /// UpgradeOnClick; the full-level branch leaves them unchanged.
    /// </summary>
    private int upgradeCount;
    private string upgradeType;
    private int ManJiPersent;
    [HideInInspector]
    public tk2dSprite manjiSpr;

    /// <summary>
    /// Recomputes level and max level from id and rebuilds the widgets for one branch or the other;
    /// it can run repeatedly, because SetStep resets every marker it touches.
    /// </summary>
    public void Init(int id)
    {
        Instance = this;
        gameOneKeyFullLevelBox.Init();
        modelId = id;
        level = IDTool.GetLevel(modelId);
        ManJiPersent = PlayerData.Instance.GetManJiPercent(modelId / 100);
        maxLevel = ModelData.Instance.GetMaxLevel(modelId);
        // Below max, the panel compares id with id + 1. Example: level 5 with max 10 shows levels
        // 5 and 6 and a remaining count of 10 - 5 = 5.
        if (level != maxLevel)
        {
            origTitle.text = "升级前 LV." + level;
            upgradeTitle.text = "升级后 LV." + (level + 1);
            // The fraction is shown as a percent, so 0.15 becomes 15%.
            OrAdditionText.text = ModelData.Instance.GetCoinAddPercent(modelId) * 100 + "%";
            UpAdditionText.text = ModelData.Instance.GetCoinAddPercent(modelId + 1) * 100 + "%";
            upgradeType = ModelData.Instance.GetUpgradeType(modelId + 1);
            upgradeCount = ModelData.Instance.GetUpgradeCount(modelId + 1);
            upgradeText.transform.parent.localPosition = new Vector3(-115, -105, 0);
            upgradeText.SetSprite("word_upgrade");
            upgradeTips.text = (maxLevel - level).ToString();
            upgradeTips.gameObject.SetActive(true);
            upgradeBtn.enabled = true;
            upgradeFullLevel.SetActive(true);
            upgradeUpgradeGObj.SetActive(true);
            upgradeAttribute.SetActive(true);
            ManjiObj.SetActive(false);
            FullLevelPersentText.text = ManJiPersent + "% 小伙伴已满级";
            // Current stats use SetStep's default 0/0 before/after values, so their markers never
            // flash; only the upgraded rows pass both values and flash a rising stat.
            SetStep(hpOrigFront, IDTool.GetHPStep(ModelData.Instance.GetHP(modelId)));
            SetStep(attackOrigFront, IDTool.GetAttackStep(ModelData.Instance.GetAttack(modelId)));
            SetStep(protectOrigFront, IDTool.GetProtectStep(ModelData.Instance.GetProtect(modelId)));
            SetStep(hpUpgradeFront, IDTool.GetHPStep(ModelData.Instance.GetHP(modelId + 1)), ModelData.Instance.GetHP(modelId), ModelData.Instance.GetHP(modelId + 1));
            SetStep(attackUpgradeFront, IDTool.GetAttackStep(ModelData.Instance.GetAttack(modelId + 1)), ModelData.Instance.GetAttack(modelId), ModelData.Instance.GetAttack(modelId + 1));
            SetStep(protectUpgradeFront, IDTool.GetProtectStep(ModelData.Instance.GetProtect(modelId + 1)), ModelData.Instance.GetProtect(modelId), ModelData.Instance.GetProtect(modelId + 1));
            upgradeText.transform.localPosition = new Vector3(0, 6, 0);
            // Coin and Jewel prices show a currency icon next to the count; any other type hides
            // that icon and shows a sprite named by the data for id + 1, leaving the count text as
            // it was.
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
            // At max the badge is shown, the upgrade widgets are hidden and the button collider is
            // disabled so it gets no more clicks.
            ManjiObj.transform.localPosition = new Vector3(0, -230, 0);
            ManjiObj.SetActive(true);
            // Unity cannot start a coroutine on an inactive object, so the pop is skipped while
            // the panel is hidden.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine("ManjiEffect");
            }
            upgradeTips.gameObject.SetActive(false);
            upgradeBtn.enabled = false;
            upgradeUpgradeGObj.SetActive(false);
            upgradeFullLevel.SetActive(false);
            upgradeAttribute.SetActive(false);
            upgradeTypeSprite.gameObject.SetActive(false);
            moneySprite.gameObject.SetActive(false);
            upgradeText.transform.localPosition = new Vector3(0, 8, 0);
        }    
    }

    /// <summary>
    /// Pops the badge to 1.6x over 0.1 s, holds for 0.6 s, then eases back to 1x over 0.4 s by
    /// tweening the sprite's scale property.
    /// </summary>
    IEnumerator ManjiEffect()
    {
        manjiSpr = ManjiObj.transform.GetComponent<tk2dSprite>();
        HOTween.To(manjiSpr, 0.1f, new TweenParms().Prop("scale", new Vector3(1.6f, 1.6f, 1.6f)).Ease(EaseType.EaseOutBack));
        yield return new WaitForSeconds(0.6f);
        HOTween.To(manjiSpr, 0.4f, new TweenParms().Prop("scale", Vector3.one).Ease(EaseType.EaseOutBack));
    }

    /// <summary>
    /// Draws a stat as a row of markers: the first childCount - 1 children are markers and the last
    /// child is only hidden when num exceeds them. Markers below num - 1 are shown, and marker num
    /// - 1 is shown too; when afterUpdate exceeds beforeUpdate, that marker is lowered by 1 and
    /// made to flash. Example with 5 children and num 3: markers 0 and 1 on, 2 on (flashing if the
    /// stat rises), 3 off. num must be at least 1, because num - 1 is used as a child index.
    /// </summary>
    void SetStep(Transform frontParent, int num, float beforeUpdate = 0, float afterUpdate = 0)
    {
        // Each call clears the y offset, visibility and flash left by the previous preview, so
        // repeated Init calls start from a clean row.
        for (int i = 0; i < frontParent.childCount - 1; i++)
        {
            frontParent.GetChild(i).localPosition = new Vector3(frontParent.GetChild(i).localPosition.x, 0, 0);
            frontParent.GetChild(i).gameObject.SetActive(i < num - 1);
            if (frontParent.GetChild(i).GetComponent<FlashEffect>())
            {
                Destroy(frontParent.GetChild(i).GetComponent<FlashEffect>());
                frontParent.GetChild(i).GetComponent<tk2dSprite>().color = Color.white;
            }
        }
        // A value past the marker count lights every marker in the loop, hides the last child and
        // adds no flash.
        if (num > frontParent.childCount - 1)
        {
            frontParent.GetChild(frontParent.childCount - 1).gameObject.SetActive(false);
            return;
        }
        if (afterUpdate - beforeUpdate > 0)
        {
            frontParent.GetChild(num - 1).localPosition = new Vector3(frontParent.GetChild(num - 1).localPosition.x, -1, 0);
            frontParent.GetChild(num - 1).gameObject.AddComponent<FlashEffect>();
        }
        frontParent.GetChild(num - 1).gameObject.SetActive(true);
    }

    public void UpgradeToFullLevel()
    {
        // Keeps the family base and adds the top level: 305 with maxLevel 10 becomes 300 + 10 =
        // 310.
        modelId = modelId / 100 * 100 + maxLevel;
        GameData.Instance.selectedModelId = modelId;
        PlayerData.Instance.UpdateModelState(modelId);
        AudioManger.Instance.StopSoundByName(ModelData.Instance.GetAudioName(modelId));
        AudioManger.Instance.PlaySoundByName(ModelData.Instance.GetAudioName(modelId));
        Init(modelId);
    }

    /// <summary>
    /// Coin and Jewel prices are checked against the player's stock. Too little opens the gift box
    /// for that currency and stops. Enough is deducted before UpgradeModel runs. A Money type only
    /// logs a message before the upgrade.
    /// </summary>
    void UpgradeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (upgradeType.CompareTo("Coin") == 0)
        {
            // The test is strictly greater, so a price equal to the stock is affordable: price 500
            // with 500 coins leaves 0.
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin))
            {
                GameGiftBox.Instance.Show(PlayerData.ItemType.Coin,false);
                return;
            }
            else
            {
                PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Coin, upgradeCount);
            }
        }
        else if (upgradeType.CompareTo("Jewel") == 0)
        {
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel))
            {
                GameGiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
                return;
            }
            else
            {
                PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, upgradeCount);
            }
        }
        else if (upgradeType.CompareTo("Money") == 0)
        {
            Debug.Log("要钱升级啊、、、");
        }
        UpgradeModel();
    }

    public void UpgradeModel()
    {
        // Levels of one family use consecutive ids, so +1 is the next level; Init then reads the
        // new id + 1 for the following price.
        modelId++;
        GameData.Instance.selectedModelId = modelId;
        AudioManger.Instance.StopSoundByName(ModelData.Instance.GetAudioName(modelId));
        AudioManger.Instance.PlaySoundByName(ModelData.Instance.GetAudioName(modelId));
        // The panel, the model box and the saved state are each given the same new id.
        Init(modelId);
        modelBox.UpgradeModel(modelId);
        PlayerData.Instance.UpdateModelState(modelId);
    }

    void UpgradeToFullLevelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // Only opens the confirmation with the current id; payment starts from SecondSureOnClick.
        gameOneKeyFullLevelBox.ShowSecondSure(modelId);
    }

    void SecondSureOnClick()
    {
        gameOneKeyFullLevelBox.HideSecondSure();

        // The confirmation is closed before paying, and the result string arrives in
        // BuyYiJianManjiCallBack.
        PayBuildPayManage.Instance.Pay(8, BuyYiJianManjiCallBack);
    }

    void SecondSureCloseOnClick()
    {
        gameOneKeyFullLevelBox.HideSecondSure();
    }

    /// <summary>
    /// Adds 200 jewels only when the result compares equal to Success; any other result just logs.
    /// </summary>
    void BuyJewelCallBack(string result)
    {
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
    /// Same pattern, granting 10000 coins.
    /// </summary>
    void BuyCoinCallBack(string result)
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

    /// <summary>
    /// A successful payment jumps to the top level; a failed one leaves the model as it was.
    /// </summary>
    void BuyYiJianManjiCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            UpgradeToFullLevel();
        }
        else
        {
            Debug.Log("支付失败");
        }
    }
}
