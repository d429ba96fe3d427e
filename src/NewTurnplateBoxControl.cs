/*
 * Drives a prize wheel popup. Show slides the box in from hidePos and dims the scene behind it. A
 * spin costs 1000 coins, locks the buttons, picks a slot by weighted random from running totals
 * built in Init, and tweens the wheel for rotetaTime seconds. Meanwhile a self-restarting
 * coroutine blinks the centre lights, speeding up for 5.5 s and then slowing down. When the tween
 * completes, the wheel snaps to its final angle and the prize is shown over a darker background
 * and recorded through TurnplateData. The confirm button then hides the prize and unlocks the
 * buttons.
 */
using System;
using Holoville.HOTween;
using UnityEngine;
using System.Collections;

public class NewTurnplateBoxControl : UIBoxBase {
    public Transform TurnplateCircleTran;
    public Transform FlashPointTran;
    public Transform AwardListTran;
    public Transform TurnplateAwardTran;
    public Transform AwardCount;

    public BoxCollider CloseBt;
    public BoxCollider StartTurnplateBt;
    public ParticleSystem ZhongJiang;
    public ParticleSystem ShengLi;

    /// <summary>
    /// Set by CreateAwardId and read again by TurnplateCall after the tween, so it must not change
    /// during a spin.
    /// </summary>
    private int AwardId;                                                 //中将ID

    /// <summary>
    /// Used as the duration for the slide and background tweens. Show and Hide overwrite it.
    /// </summary>
    private float playTime = 0.4f;
    private bool flashSpeedUp;                                           // 中间闪烁灯变速
    /// <summary>
    /// True from a paid click until the wheel tween completes. It blocks another spin and lets the
    /// blink interval change.
    /// </summary>
    private bool Rolling;                                                // 滚动中
    private int temp_id;
    private Vector3 hidePos = new Vector3(0, 1000, 0);                    //隐藏坐标
    /// <summary>
    /// Ten full turns are added so each spin goes around many times before stopping at the prize's
    /// slot.
    /// </summary>
    private float baseAngle = 3600;                                       //基准角度
    private float rotetaTime = 7;                                         //旋转时间

    /// <summary>
    /// Per-slot weights read from TurnplateData. AwardIdRandomSum holds their running totals for
    /// CreateAwardId.
    /// </summary>
    private int[] AwardIdRandom = new int[12];                            //概率随机数
    private int[] AwardIdRandomSum = new int[12];       
    private float ShowFlashPointTime = 0.6f;                              //中间闪烁灯频率
    /// <summary>
    /// Decides which parity of light is white on the current blink, and is toggled after every
    /// wait.
    /// </summary>
    private bool flashDoubleNum = true;                                   //闪烁灯双数与单数

    #region 接口方法
    void OnEnable() {
        ShowFlashPoint();       
    }

    void Disable() {
        StopCoroutine("ShowFlashPointIE");
    }

    /// <summary>
    /// InitData must run before any spin, because CreateAwardId reads the totals it builds.
    /// </summary>
    public override void Init() {
        InitData();                                                           //初始化数据
        InitTurnplateTable();                                                 //初始化转盘表 - 目前不需要
        Rolling = false;
    }

    public override void Show() {
        ActivityCenterControl.Instance.Hide();
        ResetPositon();       
        gameObject.SetActive(true);
        // This uses playTime as the previous Show or Hide left it (0.4 at first), since playTime
        // is reassigned below only for the slide.
        BlackBGControl.Instance.ShowBlackBG(19, playTime, 0.5f, EventLayer.UI);
        if (QualitySetting.IsHighQuality) {
            playTime = 0.5f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutElastic).OnComplete(ShowCall));
        } else {
            playTime = 0.3f;
            HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInOutBack).OnComplete(ShowCall));
        }
    }

    private void ShowCall() {
    }

    public override void Hide() {
        playTime = 0.3f;
        BlackBGControl.Instance.HideBlackBG(playTime);
        UIController.Instance.Hide(UIBoxType.NewTurnplateBox);
        EventLayerController.Instance.SetEventLayer(EventLayer.UI);
        // Slides out to (0, -1000, 0), the opposite side from where Show starts, and deactivates
        // the object when done.
        HOTween.To(transform, playTime, new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
    }

    public override void BackOnClick() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        Hide();
        UIController.Instance.Show(UIBoxType.ActivityCenterBox);

    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 重置位置
    /// </summary>
    void ResetPositon() {
        transform.localPosition = hidePos;
    }

    /// <summary>
    /// 回调方法
    /// </summary>
    private void HideCall() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData() {
        // Only the first GetItemCount slots are filled, and the rest of the 12 stay 0.
        for (int i = 0, j = TurnplateData.Instance.GetItemCount(); i < j; i++) {
            AwardIdRandom[i] = TurnplateData.Instance.GetProbability(i);
        }
        // Each total is rebuilt from the weights, so weights 10, 20 and 70 give totals 10, 30 and
        // 100.
        AwardIdRandomSum[0] = AwardIdRandom[0];
        for (int i = 1; i < AwardIdRandom.Length; i++) {
            for (int j = 0; j <= i; j++) {
                AwardIdRandomSum[i] += AwardIdRandom[j];
            }
        }
    }

    /// <summary>
    /// 初始化转盘表 - 目前不需要
    /// </summary>
    private void InitTurnplateTable() {
    }

    /// <summary>
    /// 计算概率
    /// </summary>
    private void CreateAwardId() {
        // Integer Random.Range excludes its upper bound, so this yields 100..10099, which becomes
        // 1..100 after dividing by 100.
        temp_id = UnityEngine.Random.Range(100, 10100) / 100;
        if (temp_id > 100) {
            temp_id = 100;
        }
        // Picks the first slot whose running total reaches temp_id. With totals 10, 30 and 100, a
        // temp_id of 25 selects slot 1. If no total reaches it, AwardId keeps its previous value.
        for (int i = 0; i < AwardIdRandom.Length; i++) {
            if (temp_id <= AwardIdRandomSum[i]) {
                AwardId = i;
                break;
            }
        }
    }

    /// <summary>
    /// 显示中间闪烁灯
    /// </summary>
    private void ShowFlashPoint() {
        // The coroutine is started by name so StopCoroutine can stop it by the same name. Each run
        // calls this again to schedule the next blink.
        StartCoroutine("ShowFlashPointIE");
    }

    /// <summary>
    /// 重置闪烁灯管理器
    /// </summary>
    IEnumerator ResetFlashTimeManageIE() {
        // The speed-up lasts 5.5 s of the 7 s spin, which leaves time for the lights to slow down
        // again.
        flashSpeedUp = true;
        yield return new WaitForSeconds(5.5f);
        flashSpeedUp = false;
    }

    /// <summary>
    /// 中间闪烁灯显示
    /// </summary>
    IEnumerator ShowFlashPointIE() {        
        // Children Sprite0..Sprite13 alternate colours, but from index 7 the parity shifts by one.
        // As a result Sprite6 and Sprite7 both count as even, as do Sprite0 and Sprite13.
        for (int i = 0; i < 14; i++) {
            int temp = i; if (i >= 7) { temp++; }
            if (temp % 2 == 0) {               
                if (flashDoubleNum) {
                    FlashPointTran.FindChild("Sprite" + i).GetComponent<tk2dSprite>().color = Color.white;
                } else {
                    FlashPointTran.FindChild("Sprite" + i).GetComponent<tk2dSprite>().color = new Color(182 / 255.0f, 100 / 255.0f, 0, 1);
                }
            } else {
                if (!flashDoubleNum) {
                    FlashPointTran.FindChild("Sprite" + i).GetComponent<tk2dSprite>().color = Color.white;
                } else {
                    FlashPointTran.FindChild("Sprite" + i).GetComponent<tk2dSprite>().color = new Color(182 / 255.0f, 100 / 255.0f, 0, 1);
                }
            }
        }

        // While spinning, the interval drops by 0.065 s per blink during the speed-up (0.6, 0.535,
        // 0.47 … down to about 0.08). It then grows by 0.035 s per blink back to about 0.6, and
        // when idle it stays at 0.6.
        if (Rolling) {
            if (ShowFlashPointTime > 0.09f && flashSpeedUp) {
                ShowFlashPointTime -= 0.065f;
            }
            else if (ShowFlashPointTime < 0.6f && !flashSpeedUp)
            {
                ShowFlashPointTime += 0.035f;
            }
        } else {
            ShowFlashPointTime = 0.6f;
        }

        yield return new WaitForSeconds(ShowFlashPointTime);
        flashDoubleNum = !flashDoubleNum;
        ShowFlashPoint();
    }

    /// <summary>
    ///  中奖转盘管理
    /// </summary>
    public void TurnplateManage() {
        CreateAwardId();
        // For example, AwardId 3 gives 3708 degrees, which is ten turns plus 108.
        TurnplateAni(AwardId * 36 + baseAngle);
        StartCoroutine("ResetFlashTimeManageIE");
    }

    /// <summary>
    /// 转盘动画
    /// </summary>
    public void TurnplateAni(float angle) {
        // The in-out ease starts the wheel slowly, speeds it up, and decelerates it into the prize
        // slot.
        HOTween.To(TurnplateCircleTran, rotetaTime, new TweenParms().Prop("eulerAngles", new Vector3(0, 0, angle)).Ease(EaseType.EaseInOutQuad).OnComplete(TurnplateCall));
    }

    /// <summary>
    /// 转盘转完回调
    /// </summary>
    void TurnplateCall() {
        Rolling = false;
        // Replaces the large tweened angle with its equivalent under 360 (3708 becomes 108) so the
        // next spin starts from a small value.
        TurnplateCircleTran.eulerAngles = new Vector3(0, 0, (AwardId * 36 + baseAngle) % 360);
        DealWithAwardData(AwardId);
    }

    /// <summary>
    /// 获取物品，算法处理
    /// </summary>
    void DealWithAwardData(int awardId) {      
        ShowAward(awardId);
        TurnplateData.Instance.AddAward(awardId);
    }

    /// <summary>
    /// 显示得到物品
    /// </summary>
    void ShowAward(int awardId) {
        // Sorting order 27 on the Dialog layer puts the darker background above the box's own at
        // 19. HideAward restores 19, 0.5 and UI.
        BlackBGControl.Instance.ShowBlackBG(27, 0.4f, 0.6f, EventLayer.Dialog);
        AudioManger.Instance.PlaySound(AudioManger.SoundName.GetAward);
        int tempAwardCount = TurnplateData.Instance.GetAwardCount(awardId);
        string tempSpriteName = TurnplateData.Instance.GetSpriteName(awardId);

        int digitCount = 0;
        int remaining=tempAwardCount;
        while (remaining > 0) {
            remaining /= 10;
            digitCount++;
        }

        AwardCount.GetComponent<tk2dTextMesh>().text = "X" + tempAwardCount;
        TurnplateAwardTran.GetComponent<tk2dSprite>().SetSprite(tempSpriteName);

        // The icon starts above centre at 0.4 scale, and both tweens run together for 0.4 s to
        // land it centred at full size.
        TurnplateAwardTran.localPosition = new Vector3(0, 130, 0);
        TurnplateAwardTran.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        ShengLi.gameObject.SetActive(true);
        ZhongJiang.gameObject.SetActive(true);
        TurnplateAwardTran.gameObject.SetActive(true);
        HOTween.To(TurnplateAwardTran, 0.4f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseInBack));
        HOTween.To(TurnplateAwardTran, 0.4f, new TweenParms().Prop("localScale", Vector3.one));

    }

    /// <summary>
    /// 隐藏得到物品
    /// </summary>
    void HideAward() {
        BlackBGControl.Instance.ShowBlackBG(19, 0.4f, 0.5f, EventLayer.UI);
        TurnplateAwardTran.gameObject.SetActive(false);
        ShengLi.gameObject.SetActive(false);
        ZhongJiang.gameObject.SetActive(false);
    }
    #endregion

    #region 按钮禁用和启用、按钮回调


    /// <summary>
    /// 按钮启用
    /// </summary>
    void SetButtonEnable() {
        CloseBt.enabled = true;
        StartTurnplateBt.enabled = true;
        PublicSceneObject.IsReceiveAndroidBackKeyEvent=true;
    }

    /// <summary>
    /// 按钮禁用
    /// </summary>
    void SetButtonDisable() {
        CloseBt.enabled = false;
        StartTurnplateBt.enabled = false;
        // Android back key events are also not received until SetButtonEnable runs again.
        PublicSceneObject.IsReceiveAndroidBackKeyEvent = false;
    }

    /// <summary>
    /// 关闭按键点击
    /// </summary>
    void CloseBtOnClick() {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
        ActivityCenterControl.Instance.isFisrtIn = false;
        UIController.Instance.Show(UIBoxType.ActivityCenterBox);
    }

    /// <summary>
    /// 蓝色转盘按键点击
    /// </summary>
    void TurnplateBtOnClick() {
        if (Rolling) {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.ClickError);
            Debug.Log("Rolling....");
            return;
        }
        // A spin costs 1000 coins. Below that amount the coin gift box opens and nothing is
        // charged.
        int tempCoin = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin.ToString());

        if (tempCoin < 1000) {
            AudioManger.Instance.PlaySound(AudioManger.SoundName.ClickError);
            GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
            return;
        }

        tempCoin -= 1000;

		// The coins are written back before the spin starts, while the prize is added only when
		// the tween completes.
		PlayerData.Instance.SetItemNum(PlayerData.ItemType.Coin.ToString(), tempCoin);
        Rolling = true;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        SetButtonDisable();
        TurnplateManage();
    }

    //确认领取按键点击
    void SureAwardBtOnClick() {
        // Within this class only this handler calls SetButtonEnable, so the buttons stay locked
        // until the prize is confirmed.
        HideAward();        
        SetButtonEnable();
    }
    #endregion
}
