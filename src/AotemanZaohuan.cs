/*
 * Modal box for summoning one model: Show fills its name, icon, currency and price from ModelData,
 * marks the UI as in this dialog and slides the box in over a black backdrop. The summon button
 * charges coins or jewels through PlayerData before hiding the box and updating the model's state.
 * Init publishes the static Instance and starts the box inactive. Hide restores the ModelBox state
 * and the UI event layer at once, but deactivates the object only when its slide-out tween
 * completes.
 */
using UnityEngine;
using Holoville.HOTween;

public class AotemanZaohuan : MonoBehaviour
{
    [HideInInspector]
    public static AotemanZaohuan Instance;

    public tk2dSprite IconSprite;
    public tk2dSprite NameSprite;
    public tk2dSprite UpdateType;
    public tk2dTextMesh UpdateCount;

    private int aotemanId;
    private string upgradeType;
    private int upgradeCount;

    private float playTime = 0.4f;
    /// <summary>
    /// Start point above the screen for the slide-in; Hide tweens to its negation, (0, -1000, 0),
    /// so the box leaves downward.
    /// </summary>
    private Vector3 hidePos = new Vector3(0, 1000, 0);

    public void Init()
    {
        Instance = this;
        this.gameObject.SetActive(false);
    }

    public void Show(int modleId)
    {
        UIController.Instance.curBoxType = UIBoxType.AotemanZaohuan;

        EventLayerController.Instance.SetEventLayer(EventLayer.Dialog);

        // Reset to the off-screen start before activation, so a box reopened after Hide slides in
        // from above again rather than from below.
        transform.localPosition = hidePos;

        InitData(modleId);

        this.gameObject.SetActive(true);

        BlackBGControl.Instance.ShowBlackBG((int)SpriteOrder.AotemanZaohuanBoxBG, playTime, 0.5f, EventLayer.Dialog);

        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            HOTween.To(this.transform, playTime, new TweenParms()
                        .Prop("localPosition", Vector3.zero)
                        .Ease(EaseType.EaseOutElastic, 0.01f));
        }
        else
        {
            playTime = 0.3f;
            HOTween.To(this.transform, playTime, new TweenParms()
            .Prop("localPosition", Vector3.zero));
        }
    }

    public void Hide()
    {
        UIController.Instance.curBoxType = UIBoxType.ModelBox;

        playTime = 0.4f;
        HOTween.To(transform, playTime, new TweenParms()
                 .Prop("localPosition", -hidePos)
                 .Ease(EaseType.EaseInOutBack)
                 .OnComplete(HideCall));
        BlackBGControl.Instance.HideBlackBG(playTime);
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
    }

    void HideCall()
    {
        gameObject.SetActive(false);
    }

    void InitData(int modelId)
    {
        aotemanId = modelId;

        // ModelData is indexed one higher, so model 0 reads entry 1; aotemanId keeps the unshifted
        // value, and the +1 is applied again in ZhaohuanOnClick.
        NameSprite.SetSprite(ModelData.Instance.GetNameSprite(modelId + 1));

        upgradeType = ModelData.Instance.GetUpgradeType(modelId + 1);
        upgradeCount = ModelData.Instance.GetUpgradeCount(modelId + 1);

        IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId + 1));

        // Only "Coin" and "Jewel" change the currency sprite; any other type leaves the sprite set
        // by the previous Show.
        if (upgradeType.CompareTo("Coin") == 0)
        {
            UpdateType.SetSprite("golden");
        }
        else if (upgradeType.CompareTo("Jewel") == 0)
        {
            UpdateType.SetSprite("jewel");
        }

        UpdateCount.text = upgradeCount.ToString();
    }

    void CloseBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    void ZhaohuanOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // If the price exceeds the balance (e.g. 500 against 300 coins), the gift box for that
        // currency opens and this box stays open; otherwise the price is deducted. A type other
        // than Coin or Jewel charges nothing.
        if (upgradeType.CompareTo("Coin") == 0)
        {
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin))
            {
                GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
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
                GiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
                return;
            }
            else
            {
                PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, upgradeCount);
            }
        }
        Hide();
        PlayerData.Instance.UpdateModelState(aotemanId + 1);
    }
}
