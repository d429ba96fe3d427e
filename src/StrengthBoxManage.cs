/*
 * Drives the strength popup. Init adds a random 100-499 to a saved player-count figure and shows
 * it on a background sized to its digit count. It also hides the Nomal group when the gift pay
 * type flag is set, and fills the hint text. While enabled, the box listens to
 * PlayerData.StrengthChangeEvent and tweens the shown number toward each new value, copying it to
 * DuplicateBoxManage. Strength can be bought with coins (costCoin for 10, or GiftBox opens when
 * coins are short) or through PayBuildPayManage, whose success callback sets strength to 1000.
 * Show and Hide tween the panel in from above and out below.
 */
using UnityEngine;
using System;

public class StrengthBoxManage : UIBoxBase {

    public EasyFontTextMesh NomalStrengthText;

    public GameObject Nomal;

    public EasyFontTextMesh NomalMaxStrenthUser;
    public EasyFontTextMesh HintText;
    public tk2dSlicedSprite NomalMaxStrenthUserBg;

    [HideInInspector]
    public int curStrength;

    private int UserCount;
    //购买要花的武币
    private int costCoin = 2000;
    private Vector3  hidePos = new Vector3(0, 1000f, 0);

    private float playTime = 0.4f;

    public override void Init()
    {
        RangeMaxStrengthUserCount();

        NomalMaxStrenthUser.text = UserCount + "玩家已获取";
        // The width grows by 12 per digit over a base of 170. For example, 1234 gives 170 + 48 =
        // 218.
        NomalMaxStrenthUserBg.dimensions = new Vector2(170 + 12 * UserCount.ToString().Length, 40);

        int tempUser = UserCount;
        int size = 0;
        while (tempUser > 0)
        {
            tempUser /= 10;
            ++size;
        }

        if (PlayerData.Instance.GetGiftPayType())
        {
            Nomal.SetActive(false);
        }
        else
        {
            Nomal.SetActive(true);
        }

        HintText.text = PayTipsData.Instance.GetContent((int)PayTipsData.PayTipKind.Strength);
    }

    private void RangeMaxStrengthUserCount()
    {
        //随机增加的数量
        int temp = UnityEngine.Random.Range(100, 500);
        // Integer Random.Range excludes its upper bound, so each Init adds 100 to 499. The new
        // total is saved, so the figure grows on every Init.
        UserCount = PlayerData.Instance.GetMaxStrenthUserCount();
        UserCount += temp;
        PlayerData.Instance.SetMaxStrenthUserCount(UserCount);
    }

    void OnEnable()
    {
        // The stored value is read once when the box is enabled. After that, the label text is
        // what ChangStrengthValu parses.
        curStrength = PlayerData.Instance.GetStrength();
        NomalStrengthText.text = "X " + curStrength;
        // The handler is added on enable and removed on disable, so a hidden box gets no updates.
        // The two calls must stay paired.
        PlayerData.Instance.StrengthChangeEvent += ChangStrengthValu;
    }

    void OnDisable()
    {
        PlayerData.Instance.StrengthChangeEvent -= ChangStrengthValu;
    }

    private void ChangStrengthValu(int num)
    {
        // Reads the current value back from the "X n" text, taking the part after the space ("X 7"
        // gives 7). The tween therefore starts from what is on screen, even in the middle of an
        // earlier tween.
        curStrength = int.Parse(NomalStrengthText.text.Split(' ')[1]);
        if (curStrength == num)
        {
            return;
        }
        // Tweens curStrength to num over one second. ChangAnim rewrites both labels on each
        // update.
        Holoville.HOTween.HOTween.To(this, 1, new Holoville.HOTween.TweenParms()
        .Prop("curStrength", num)
        .OnUpdate(ChangAnim));
    }

    private void ChangAnim()
    {
        NomalStrengthText.text = "X " + curStrength;
        // DuplicateBoxManage.Instance must exist whenever this box receives strength changes.
        DuplicateBoxManage.Instance.curStrngthText.text = "X " + curStrength;
    }

    

    public override void Show()
    {
        this.gameObject.SetActive(true);
        // Moves world position, not local position, to the start point.
        this.transform.position = hidePos;

        // The dim fade uses whatever playTime holds before the lines below reassign it: 0.4 at
        // first, or the value the last Show or Hide left.
        BlackBGControl.Instance.ShowBlackBG(40, playTime, 0.5f, EventLayer.UI);
    
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            Holoville.HOTween.HOTween.To(transform, playTime, new Holoville.HOTween.TweenParms()
           .Prop("position", Vector3.zero)
           .Ease(Holoville.HOTween.EaseType.EaseOutElastic, 0.01f));
        }
        else
        {
            playTime = 0.3f;
            Holoville.HOTween.HOTween.To(transform, playTime, new Holoville.HOTween.TweenParms()
           .Prop("position", Vector3.zero)
           .Ease(Holoville.HOTween.EaseType.EaseOutBack));
        }
    }

    public override void Hide()
    {
        playTime = 0.4f;
        BlackBGControl.Instance.HideBlackBG(playTime);
        UIController.Instance.Hide(UIBoxType.StrngthBox);

        // Slides to (0, -1000, 0). HideCall deactivates the box only when the tween finishes.
        Holoville.HOTween.HOTween.To(transform, playTime, new Holoville.HOTween.TweenParms()
            .Prop("position", -hidePos)
            .Ease(Holoville.HOTween.EaseType.EaseInOutBack)
            .OnComplete(HideCall));
    }

    private void HideCall()
    {
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        this.gameObject.SetActive(false);
    }

    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
    }
    public void CloseOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    /// <summary>
    /// 武币购买体力
    /// </summary>
    public void BuyStrengthByCoin()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        int curNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin);
        // Example with costCoin 2000: 2500 coins leaves 500 and adds 10 strength. 1500 coins opens
        // GiftBox for coins instead.
        if (curNum >= costCoin)
        {
            PlayerData.Instance.SetItemNum(PlayerData.ItemType.Coin, curNum -= costCoin);
            PlayerData.Instance.AddStrength(10);
        }
        else//武币不足  跳转到花钻石购买
        {
            Debug.Log(" coin less");
           
            GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
        }
    }

    public void BuyForeverStrength()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // Returns without any payment when the gift pay type flag is set.
        if (PlayerData.Instance.GetGiftPayType())//已经购买过礼包
        {
            return;
        }
        // The result arrives through the callback. Only the exact string "Success" grants
        // anything.
        PayBuild.PayBuildPayManage.Instance.Pay((int)PayBuild.PayBuildPayManage.PointIndex.Strenth,
            (result) => { BuyForeverStrengthCallBack(result); });
      
    }

    /// <summary>
    /// Adds 10000 coins when the result equals "Success" and logs otherwise.
    /// </summary>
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

    private void BuyForeverStrengthCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            // Sets strength to a fixed 1000 instead of adding to it. It then closes the box, hides
            // DuplicateBoxManage's add button and reports the current jewel count.
            PlayerData.Instance.SetStrength(1000);
            Hide();
            DuplicateBoxManage.Instance.AddBtnObj.SetActive(false);
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_Strength,
                                                   new string[] {"用户钻石数" , 
                                                                 PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString()});
        }
        else
        {
            Debug.Log("支付失败");
        }
    }
}
