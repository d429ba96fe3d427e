/*
 * Drives a popup that offers either a permanent coin-doubling purchase or a discounted item
 * bundle, chosen from the selected level and the flag passed to Show. Show calls InitDiscountGift,
 * which sets GiftID and targetTran and fills the item slots from a pipe-separated gift string; it
 * then scales targetTran in with HOTween. Hide scales it out, and HideCall restores the back-key
 * state once that tween ends. The buy handlers pass a pay id to the payment manager, and on a
 * "Success" result they grant items, set the purchase flag and play a reward effect.
 * IsGuanqiaLibao and ClickGetGift are shared by Show, Hide and the callbacks, so Show has to run
 * first to reset both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class GamePayBox : MonoBehaviour
{
    /// <summary>
    /// Set in Init. BackOnClick reads its flag through this field, so Init must run before the
    /// popup is used.
    /// </summary>
    public static GamePayBox Instance = null;

    public GameObject DoubleCoinBox;
    public GameObject DiscountGiftBox;

    /// <summary>
    /// Index into GamePayGiftData for the price, pay id, title sprite, buy button sprite and gift
    /// string. InitDiscountGift sets it, and InitBox sets it on the double-coin path.
    /// </summary>
    [HideInInspector]
    public int GiftID;
    /// <summary>
    /// Set when a get-gift button is pressed. Hide then skips restoring the event layer and setting
    /// ScoreBox.payBoxHide; on the double-coin path, HideDoubleCoinPS does both later.
    /// </summary>
    private bool ClickGetGift = false;

    /// <summary>
    /// Show places targetTran here and afterwards tweens only its scale, so this is where the panel
    /// stays while open.
    /// </summary>
    private Vector3 hidePos = new Vector3(0,35f,0);

    private float playTime = 0.4f;

    public ParticleSystem DoubleCoinPS;
    public EasyFontTextMesh DoubleCoinHintText;
    private int UserCount;

    public ParticleSystem DiscountKuiZengPS;
    public Transform GiftItem;
    public tk2dSprite TitleNameSprite;
    public EasyFontTextMesh DiscountGiftHintText;
    public DiscountGiftEffect discountGiftEffect;
    public tk2dSprite BuyButtonSprite;
    
    /// <summary>
    /// Slot positions, filled in order: the centre first, then left/right pairs 70 and 140 units
    /// out. A gift string can hold at most five entries.
    /// </summary>
    private Vector3[] ItemPosArr = new Vector3[]{
        new Vector3(0,93,0),
        new Vector3(-70,93,0),
        new Vector3(70,93,0),
        new Vector3(-140,93,0),
        new Vector3(140,93,0),
    };

    /// <summary>
    /// The panel that Show and Hide animate. It points at whichever box InitDoubleCoin or
    /// InitDiscountGift last activated.
    /// </summary>
    private Transform targetTran;

    /// <summary>
    /// True selects the flow that dims with HideBlackBG, resumes the game and hands the back key to
    /// Game. False selects the score flow, which reports to ScoreBox through payBoxHide. Show
    /// overwrites the value Init sets.
    /// </summary>
    private bool IsGuanqiaLibao = false;
    private int ItemCount;

    public void Init()
    {
        Instance = this;
        // Each Init adds a random amount to the stored double-coin user count.
        RangeDoubleCoinUserCount();
        IsGuanqiaLibao = true;
    }

    public void Show(bool isGuangQiaLibao = false)
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Gift);
        ClickGetGift = false;
        IsGuanqiaLibao = isGuangQiaLibao;
        int levelId = PlayerData.Instance.GetSelectedLevel();
        if (!isGuangQiaLibao)
        {
            // Score flow: bundle 5 appears only on levels 2, 4, 6, 8, 10, 15 and 20, and only
            // while the stored score bundle state is 0. On any other level nothing is shown, and
            // ScoreBox is released at once through payBoxHide.
            if ((levelId == 2 || levelId == 4 || levelId == 6 || levelId == 8 || levelId == 10 || levelId == 15 || levelId == 20)
                && PlayerData.Instance.GetEveryLevelScoreLiBaoSate() == 0)
            {
                InitDiscountGift(5);
                GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.GamePayBox;
                GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
            }
            else 
            {
                GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Null;
                GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
                ScoreBox.Instance.payBoxHide = true;
                return;
            }
        }
        else
        {
            GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.GamePayBox;
            GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;

            // Levels 1 and 2 get bundle 2, and levels 3, 5, 7, 9, 15 and 20 get bundle 3. Any
            // other level keeps the GiftID and targetTran from the previous call.
            if (levelId == 1 || levelId == 2)
            {
                InitDiscountGift(2);
            }
            else if (levelId == 3 || levelId == 5 || levelId == 7 || levelId == 9
                || levelId == 15 || levelId == 20)
            {
                InitDiscountGift(3);
            }

            // The event layer is Dialog while the popup is open. Hide, HideDoubleCoinPS or
            // ResumeGame set it back to UI.
            GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);
        }

        ScoreBox.Instance.SetButtonDisable();

        float blackBGPlayTime = 0.5f;

        BlackBGGameScene.Instance.ShowBlackBG(40, blackBGPlayTime,0.5f,EventLayer.UI);
        // Start at hidePos with zero scale and grow to full size in 0.3 s. High quality adds an
        // overshooting EaseOutBack ease.
        targetTran.localPosition = hidePos;
        gameObject.SetActive(true);
        if(QualitySetting.IsHighQuality)
        {
            targetTran.localScale = Vector3.zero;
            HOTween.To(targetTran, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
        }
        else
        {
            targetTran.localScale = Vector3.zero;
            HOTween.To(targetTran, 0.3f, new TweenParms().Prop("localScale", Vector3.one));
        }
    }

    public void Hide()
    {
        // The IsGuanqiaLibao flow removes the dim at once. The score flow instead fades the dim to
        // 30 over playTime.
        if (IsGuanqiaLibao)
        {
            BlackBGGameScene.Instance.HideBlackBG(0);
            if (!ClickGetGift)
            {
                GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
            }
        }
        else 
        {
            BlackBGGameScene.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
            if (!ClickGetGift)
            {
                ScoreBox.Instance.payBoxHide = true;
            }
        }
        // HideCall runs only after this 0.2 s shrink finishes, so the panel stays active and the
        // back-key state stays unchanged until then.
        HOTween.To(targetTran, 0.2f, new TweenParms().Prop("localScale", Vector3.zero).OnComplete(HideCall));
    }

    private void ShowDoubleCoinPS()
    {
        BlackBGGameScene.Instance.ShowBlackBG(40, playTime, 0.5f, EventLayer.UI);
        DoubleCoinPS.gameObject.SetActive(true);
        DoubleCoinPS.Play();
        // HideDoubleCoinPS ends the burst 1.5 s later.
        StartCoroutine("HideDoubleCoinPS");
    }

    /// <summary>
    /// Re-enables the back key that BuyDoubleCoinCall turned off. It also releases ScoreBox,
    /// resumes music and, in the IsGuanqiaLibao flow, returns the event layer to UI. Hide skipped
    /// these steps because ClickGetGift was set.
    /// </summary>
    IEnumerator HideDoubleCoinPS()
    {
        yield return new WaitForSeconds(1.5f);
        GameBackClickManage.Instance.AndroidBackKeyEnable = true;
        ScoreBox.Instance.payBoxHide = true;
        AudioManger.Instance.UnPauseMusic();
        if (IsGuanqiaLibao)
        {
            GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
        }
        BlackBGGameScene.Instance.ShowBlackBG(30, playTime, 0.5f, EventLayer.UI);
        DoubleCoinPS.Stop();
        DoubleCoinPS.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tween completion handler. It stops the firework loop that InitDiscountGift may have started,
    /// and it sets the back-key state to Game with PauseBox as the previous type in the
    /// IsGuanqiaLibao flow, or clears both otherwise.
    /// </summary>
    private void HideCall()
    {
        AudioManger.Instance.StopSound(AudioManger.SoundName.FireWorkLoop);
        if (IsGuanqiaLibao)
        {
            GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
            GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.PauseBox;
        }
        else 
        {
            GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Null;
            GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
        }
        targetTran.gameObject.SetActive(false);
    }

    private void InitBox()
    {
        // In XunBao mode, level 3 without the double-coin flag gets the double-coin box, and
        // levels 2 and 4 get bundles 0 and 1.
        if (PlayerData.Instance.GetGameMode().CompareTo("XunBao") == 0)
        {
            if (PlayerData.Instance.GetSelectedLevel() == 3 && PlayerData.Instance.GetForeverMultipleCoin() == 0)
            {
                InitDoubleCoin();
                GiftID = 1;
                return;
            }
            else if (PlayerData.Instance.GetSelectedLevel() == 2)
            {
                InitDiscountGift(0);
                return;
            }
            else if (PlayerData.Instance.GetSelectedLevel() == 4)
            {
                InitDiscountGift(1);
                return;
            }
        }

        // Without the flag, Random.Range(0,100) % 3 gives 0, 1 or 2, and 2 selects the double-coin
        // box. Once the flag is owned, % 2 limits the choice to bundles 0 and 1.
        int rint;
        if (PlayerData.Instance.GetForeverMultipleCoin() == 0)
        {
            rint = Random.Range(0, 100) % 3;
        }
        else 
        {
            rint = Random.Range(0, 100) % 2;
        }

        if (rint == 2)
        {
            GiftID = 1;
            InitDoubleCoin();
        }
        else
        {
            InitDiscountGift(rint);
        }
    }

    private void InitDoubleCoin()
    {
        // When GetGiftPayType is true, both boxes are hidden and targetTran keeps its earlier
        // value.
        if (PlayerData.Instance.GetGiftPayType())
        {
            DoubleCoinBox.SetActive(false);
            DiscountGiftBox.SetActive(false);
        }
        else 
        {
            DoubleCoinBox.SetActive(true);
            DiscountGiftBox.SetActive(false);
            DoubleCoinHintText.text = GamePayGiftData.Instance.GetPrice(GiftID);
            targetTran = DoubleCoinBox.transform;
        }
    }

    /// <summary>
    /// GiftID is set before the price text, button sprite and item slots, because all three read
    /// it. Music pauses and the firework loop plays only on high quality; HideCall stops the loop.
    /// </summary>
    private void InitDiscountGift(int dis)
    {
        if (QualitySetting.IsHighQuality)
        {
            AudioManger.Instance.PauseMusic();
            AudioManger.Instance.PlaySound(AudioManger.SoundName.FireWorkLoop);
            DiscountKuiZengPS.gameObject.SetActive(true);
            DiscountKuiZengPS.Play();
        }
        else
        {
            DiscountKuiZengPS.gameObject.SetActive(false);
        }

        GiftID = dis;
        DoubleCoinBox.SetActive(false);
        DiscountGiftBox.SetActive(true);
        targetTran = DiscountGiftBox.transform;
        DiscountGiftHintText.text = GamePayGiftData.Instance.GetPrice(GiftID);
        print(GamePayGiftData.Instance.GetBuyButtonName(GiftID));
        BuyButtonSprite.SetSprite(GamePayGiftData.Instance.GetBuyButtonName(GiftID));
        SetNomalDiscountGiftItem();
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so 100 to 499 is added. For example, a
    /// stored 1000 plus a roll of 250 saves 1250.
    /// </summary>
    private void RangeDoubleCoinUserCount()
    {
        int RangeValue = Random.Range(100, 500);
        UserCount = PlayerData.Instance.GetDoubleCoinUserCount();
        UserCount += RangeValue;
        PlayerData.Instance.SetDoubleCoinUserCount(UserCount);
    }

    /// <summary>
    /// The gift string is split on '|' into 'awardId=count' entries. For example, "3=10|7=2" gives
    /// Item1 award 3's icon with "X10" and Item2 award 7's icon with "X2", and it hides Item3 to
    /// Item5.
    /// </summary>
    private void SetNomalDiscountGiftItem()
    {
        TitleNameSprite.SetSprite(GamePayGiftData.Instance.GetTitleSpriteName(GiftID));
        string str = GamePayGiftData.Instance.GetGiftStr(GiftID);
        string[] giftStrArr = str.Split('|');

        ItemCount = giftStrArr.Length;

        // Child names are 1-based (Item1 to Item5) while ItemPosArr is 0-based, hence i - 1. Each
        // icon and count is copied onto discountGiftEffect as well.
        for (int i = 1; i <= ItemCount; i++)
        {
            string[] itemStr = giftStrArr[i - 1].Split('=');
            string icon = AwardData.Instance.GetIcon(int.Parse(itemStr[0]));
            string count = itemStr[1];

            GiftItem.FindChild("Item" + i).gameObject.SetActive(true);
            GiftItem.FindChild("Item" + i).localPosition = ItemPosArr[i - 1];
            GiftItem.FindChild("Item" + i).GetComponent<tk2dSprite>().SetSprite(icon);
            GiftItem.FindChild("Item" + i).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + count;

            discountGiftEffect.transform.FindChild("Item" + i).GetComponent<tk2dSprite>().SetSprite(icon);
            discountGiftEffect.transform.FindChild("Item" + i).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + count;
        }

        // Hides slots left active by an earlier bundle with more items. The matching
        // discountGiftEffect children are not changed here.
        for (int i = ItemCount + 1; i <= 5; i++)
        {
            GiftItem.FindChild("Item" + i).gameObject.SetActive(false);
        }
    }

    #region 购买相关事件

    private void BuyDoubleCoin()
    {
        int PayID = GamePayGiftData.Instance.GetPayId(GiftID);
        // BuyDoubleCoinCall receives the result string from the payment manager.
        PayBuild.PayBuildPayManage.Instance.Pay(PayID, BuyDoubleCoinCall);
    }

    private void BuyDoubleCoinCall(string result)
    {
        // Hide runs whatever the result. Only the exact string "Success" counts as bought.
        Hide();
        if (result.CompareTo("Success") == 0)
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
            // The back key stays off until HideDoubleCoinPS finishes the 1.5 s effect.
            GameBackClickManage.Instance.AndroidBackKeyEnable = false;
            PlayerData.Instance.SetForeverMultipleCoin();
            ShowDoubleCoinPS();
            int jewelNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_DoubleCoin_forever, new string[] { "用户钻石数", jewelNum.ToString() });
        }
        else 
        {
            Debug.Log("Buy Double Coin Fail");
        }
    }

    private void BuyDisountGift()
    {
        // Gift 2 skips the payment request: the success handler runs directly, and then the
        // GuanqiaLibao state is stored.
        if (GiftID == 2)
        {
            BuyDisountGiftCall("Success");
            PlayerData.Instance.SetGuanqiaLibaoState(true);


            return;
        }
        int PayID = GamePayGiftData.Instance.GetPayId(GiftID);
        PayBuild.PayBuildPayManage.Instance.Pay(PayID, BuyDisountGiftCall);
    }

    private void BuyDisountGiftCall(string result)
    {
        // The bundle is marked bought in the flag for the current flow and the data is saved. Then
        // the same 'awardId=count' string is parsed again, and each count is added to that award's
        // item type.
        if (result.CompareTo("Success") == 0)
        {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Magnet);
            if (IsGuanqiaLibao)
            {
                PlayerData.Instance.SetEveryLevelLiBaoSate(true);
            }
            else 
            {
                PlayerData.Instance.SetEveryLevelScoreLiBaoSate(true);
            }
            PlayerData.Instance.SaveData();
            string str = GamePayGiftData.Instance.GetGiftStr(GiftID);
            string[] nomalStrArr = str.Split('|');

            for (int i = 0; i < nomalStrArr.Length; i++)
            {
                string[] itemStr = nomalStrArr[i].Split('=');
                int awardNum = int.Parse(itemStr[1]);
                string itemType = AwardData.Instance.GetItemType(int.Parse(itemStr[0]));
                PlayerData.Instance.AddItemNum(itemType, awardNum);
            }

            GameBackClickManage.Instance.AndroidBackKeyEnable = false;

            discountGiftEffect.ShowDiscountGiftEffect(GiftID,IsGuanqiaLibao);
            Hide();
            // The event label is GiftID - 1, so gift 5 is logged as "4". The current jewel count
            // goes with it.
            CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_light_, (GiftID-1).ToString(), new string[] { "用户钻石数.", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString() });
        }
        else
        {
            Debug.Log("Buy Discount Gift Fail");
        }
    }

    #endregion

    public void BackOnClick()
    {
        // In the IsGuanqiaLibao flow on levels 1 and 2, where Show chose gift 2, backing out runs
        // BuyDisountGift instead of closing. The gift is therefore granted without payment.
        if (IsGuanqiaLibao)
        {
            if (PlayerData.Instance.GetSelectedLevel() == 1 ||
                PlayerData.Instance.GetSelectedLevel() == 2)
            {
                BuyDisountGift();
                return;
            }
        }

        // Otherwise music resumes and ScoreBox is released. In the IsGuanqiaLibao flow the game is
        // unpaused before the popup hides.
        AudioManger.Instance.UnPauseMusic();
        ScoreBox.Instance.payBoxHide = true;
        if (Instance.IsGuanqiaLibao)
        {
            GameResumeBox.Instance.ResumeGame();
        }
        Instance.Hide();
    }

    /// <summary>
    /// Same rule as BackOnClick, but it plays the close sound and hides before resuming the game.
    /// </summary>
    private void CloseBtOnClick()
    {
        if (IsGuanqiaLibao)
        {
            if (PlayerData.Instance.GetSelectedLevel() == 1 || 
                PlayerData.Instance.GetSelectedLevel() == 2)
            {
                BuyDisountGift();
                return;
            }
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        AudioManger.Instance.UnPauseMusic();
        ScoreBox.Instance.payBoxHide = true;
        Hide();
        if (IsGuanqiaLibao)
        {
            GameResumeBox.Instance.ResumeGame();
        }
    }

    private void GetDoubleGoldenOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        // Set before buying, so the Hide call made from the result handler leaves the layer and
        // ScoreBox release to the reward path.
        ClickGetGift = true;
        BuyDoubleCoin();
    }

    private void GetDiscountGfitOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        ClickGetGift = true;
        BuyDisountGift();
    }
}
