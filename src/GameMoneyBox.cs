/*
 * Coin and jewel counter bar. Show stores a back callback and slides the bar in from y=120;
 * BackOnClick runs that callback and then Hide. While enabled, the bar listens to PlayerData
 * change events and animates each counter by tweening goldenNum or jewelNum, writing the text on
 * every update. The add buttons open a gift box or the shop, depending on GetGiftPayType.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameMoneyBox : MonoBehaviour {
    public delegate void BackOnClickHandler();
    private BackOnClickHandler BackOnClickEvent;

    public static GameMoneyBox Instance;
    public tk2dTextMesh goldenCount;
    public tk2dTextMesh jewelCount;

    /// <summary>
    /// These fields are public because HOTween finds them by the names "goldenNum" and "jewelNum".
    /// Renaming them breaks the counter tweens.
    /// </summary>
    [HideInInspector]public int goldenNum;
    [HideInInspector]public int jewelNum;

    private float playTime = 0.3f;

    public void Init() {
        GameMoneyBox.Instance = this;
    }

    public void Show(BackOnClickHandler backOnClick) {
        this.BackOnClickEvent = backOnClick;
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(0,120,0);

        if (QualitySetting.IsHighQuality) {
            playTime = 0.5f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutBack));
        } else {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate));
        }
    }
    public void Hide() {
        // The callback is cleared, so a later BackOnClick without a new Show only hides the bar.
        this.BackOnClickEvent = null;
        BlackBGGameScene.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The callback runs before the click sound and this bar's own Hide.
    /// </summary>
    public void BackOnClick() {
        if (BackOnClickEvent != null) {
            BackOnClickEvent();
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }

    void AddGoldenOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (PlayerData.Instance.GetGiftPayType())
        {
            GameGiftBox.Instance.Show(PlayerData.ItemType.Coin,false);
        }
        else {
            GameShopBox.Instance.Show();
        }

    }

    void AddJewelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (PlayerData.Instance.GetGiftPayType())
        {
            GiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
        }
        else
        {
            GameShopBox.Instance.Show();
        }

    }

	void OnEnable(){
		// The text is set straight from PlayerData so that ChangeGolden and ChangeJewel can parse
		// it back later.
		goldenCount.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin).ToString();
		jewelCount.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString();

        PlayerData.Instance.CoinChangeEvent += ChangeGolden;
        PlayerData.Instance.JewelChangeEvent += ChangeJewel;
	}

	void OnDisable(){
         // Unsubscribing here matches OnEnable, so re-enabling the bar does not add the handlers
         // twice.
         PlayerData.Instance.CoinChangeEvent -= ChangeGolden;
        PlayerData.Instance.JewelChangeEvent -= ChangeJewel;
    }

    void ChangeGolden(int golden) {
        // The starting value is read back from the displayed text. For example, text "100" and an
        // event of 150 count from 100 to 150 over 1 second; an equal value starts no tween.
        goldenNum = int.Parse(goldenCount.text);
        if (goldenNum == golden) {
            return;
        }

        HOTween.To(this, 1, new TweenParms().Prop("goldenNum", golden).OnUpdate(ChangeGoldenAnim));
    }

    void ChangeGoldenAnim() {
        goldenCount.text = goldenNum.ToString();
    }

    void ChangeJewel(int jewel) {
        jewelNum = int.Parse(jewelCount.text);
        if (jewelNum == jewel) {
            return;
        }
        
        HOTween.To(this, 1, new TweenParms().Prop("jewelNum", jewel).OnUpdate(ChangeJewelAnim));
    }

    void ChangeJewelAnim() {
        jewelCount.text = jewelNum.ToString();
    }

}
