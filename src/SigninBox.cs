/*
 * Runs the daily sign-in popup with a seven-day streak. Init reads the last sign-in date and count
 * from PlayerData, sizes the progress bar, and uses the elapsed time to decide whether today is
 * already signed (isSignin) and whether the streak continues (isContinuouSignin). Show does
 * nothing if today is signed; otherwise it builds seven day tiles and a three-tile preview of a
 * streak reward, then animates in. OnClick moves the count forward or back to 1, marks the day,
 * builds the award tiles and records what they grant. SureButton then saves the count and date and
 * credits the recorded items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SigninBox : UIBoxBase
{

    /// <summary>
    /// Set in Init, not Awake, so it stays null until Init has run.
    /// </summary>
    public static SigninBox Instance;

    /// <summary>
    /// True when less than a day has passed since the last sign-in. Show returns at once in that
    /// case.
    /// </summary>
    public bool isSignin;

    public Transform signinItemParent;
    public Transform itemParent;
    public Transform signinBt;
    public Transform awardTran;
    public Transform ContinuouItem;

    public tk2dSprite continuouDaySprite;
    public tk2dSlicedSprite progressSignin;

    public Transform awardItemParent;

    private UnityEngine.Object signinItem;
    private UnityEngine.Object awardItem;

    /// <summary>
    /// Holds the three preview tiles created in Show. The Continuou...Btn methods index 0-2 into
    /// this list, so Show must have run before they are used.
    /// </summary>
    private List<GameObject> continuouTranList = new List<GameObject>();

    private DateTime nowTime;
    private string lastDate;
    private int signinCount;
    /// <summary>
    /// Fractional days between now and the stored last sign-in. It stays 0 when Init returns early
    /// for a player with no history.
    /// </summary>
    private float days;
    /// <summary>
    /// The count as read in Init, kept apart from signinCount, which OnClick changes. Reward
    /// selection and the already-signed day marks both use this value.
    /// </summary>
    private int lastSigninCount;
    private Vector3 hidePos = new Vector3(-1000, 0, 0);

    private float playTime = 0.5f;
    private bool isContinuouSignin = false;
    /// <summary>
    /// awardIconName, awardNum and awardType are parallel lists with one entry per granted item.
    /// OnClick fills them and SureButton reads them.
    /// </summary>
    private List<string> awardIconName = new List<string>();
    private List<int> awardNum = new List<int>();
    private List<PlayerData.ItemType> awardType = new List<PlayerData.ItemType>();

    private List<GameObject> signinItemList = new List<GameObject>();
    public override void Init()
    {
        Instance = this;
        awardIconName.Clear();
        awardIconName.Clear();
        signinItemList.Clear();
        signinItemParent.localPosition = hidePos;
        awardTran.localScale = Vector3.zero;
        // SureButton saves this captured time as the new last sign-in date.
        nowTime = DateTime.Now;
        lastDate = PlayerData.Instance.GetLastSignInDate();
        signinCount  = PlayerData.Instance.GetSignInTimes();
        lastSigninCount = signinCount;

        // A count of zero still shows a stub bar 20 wide. Otherwise the width is the count out of
        // 7 times 387, so a count of 3 gives about 165.9.
        if (lastSigninCount == 0)
        {
            progressSignin.dimensions = new Vector2(20, 18);
        }
        else
        {
            progressSignin.dimensions = new Vector2(lastSigninCount / 7f * 387, 18);
        }

        // With no stored date and no count there is nothing to parse. The flags keep their current
        // values and days stays 0.
        if (string.IsNullOrEmpty(lastDate) && signinCount == 0)
        {
            return;
        }

        // Parses the string that SureButton stored with DateTime.ToString. Both the write and this
        // read use the current culture.
        days = (float)(nowTime - DateTime.Parse(lastDate)).TotalDays;

        // Under one day means today is already signed. From one day up to two, the streak
        // continues. Two days or more breaks the streak and empties the bar. Example: 1.5 days
        // continues the streak and 2.1 days resets it.
        if (days < 1)
        {
            isSignin = true;
        }
        else
        {
            isSignin = false;
            if (days >= 2)
            {
                progressSignin.dimensions = new Vector2(20, 18);
                isContinuouSignin = false;
            }
            else
            {
                isContinuouSignin = true;
            }
        }
    }

    public override void Show()
    {
        if (isSignin)
        {
            return;
        }
        // The back key is ignored while the popup is open, and SureButton turns it back on.
        PublicSceneObject.IsReceiveAndroidBackKeyEvent = false;
        signinItemParent.gameObject.SetActive(true);
        signinItem = Resources.Load("UIScene/SignInItem");
        awardItem = Resources.Load("UIScene/AwardItem");
        for (int i = 0; i < 7; ++i)
        {
            GameObject itemObj = (GameObject)Instantiate(signinItem);
            
            itemObj.transform.parent = itemParent;
            // Days 1-4 form the top row at y 60 (x -180, -60, 60, 180). Days 5-7 form the bottom
            // row at y -93 (x -120, 0, 120).
            if (i < 4)
            {
                itemObj.transform.localPosition = new Vector3(-180 + i * 120, 60, 0);
            }
            else
            {
                itemObj.transform.localPosition = new Vector3( -120 + (i - 4) * 120,- 93, 0);
            }

            // A day is drawn as already signed only when the streak continues and its 1-based
            // number is within the previous count. For example, a previous count of 3 marks days
            // 1-3.
            itemObj.GetComponent<SigninItem>().Init(
                    i + 1, 
                    isContinuouSignin && i + 1 <= lastSigninCount);
            signinItemList.Add(itemObj);
        }


        // The preview row opens on the Third reward set and reads three entries, so every set
        // shown here needs at least three.
        for (int i = 0; i < 3; ++i)
        {
            GameObject itemObj = (GameObject)Instantiate(awardItem);
            
            itemObj.transform.parent = ContinuouItem;
            itemObj.transform.localPosition = new Vector3( - 104 + i  *  104,- 7, 0);
            string iconName = SigninRewardData.Instance.GetIconName((int)SigninRewardData.SigninRewardType.Third)[i];
            int num = SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Third)[i];
            // Reward types are stored one higher than the PlayerData.ItemType value, so the code
            // subtracts 1. A stored 1 becomes enum value 0.
            PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Third)[i] - 1);
            itemObj.GetComponent<AwardItem>().InitContinuouItem(iconName,num, type, false);
            continuouTranList.Add(itemObj);
        }

        // High quality pops the panel up from zero scale with an elastic ease. Low quality slides
        // it in from hidePos at full scale.
        if (QualitySetting.IsHighQuality)
        {
            signinItemParent.localPosition = Vector3.zero;
            signinItemParent.localScale = Vector3.zero;
            playTime = 0.5f;
            Holoville.HOTween.HOTween.To(signinItemParent, playTime, new Holoville.HOTween.TweenParms()
            .Prop("localScale", Vector3.one)
            .Ease(Holoville.HOTween.EaseType.EaseOutElastic));
        }
        else
        {
            signinItemParent.localScale = Vector3.one;
            playTime = 0.3f;
            Holoville.HOTween.HOTween.To(signinItemParent, playTime, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", Vector3.zero));
        }
        
    }
    public override void Hide()
    {
    }

    /// <summary>
    /// Waits half a second so the award panel appears after the day mark and the bar tween have
    /// started. It then scales the panel up from the zero scale Init gave it.
    /// </summary>
    private IEnumerator DelayAward()
    {
        yield return new WaitForSeconds(0.5f);
        if (QualitySetting.IsHighQuality)
        {
            playTime = 0.5f;
            Holoville.HOTween.HOTween.To(awardTran, playTime, new Holoville.HOTween.TweenParms()
           .Prop("localScale", Vector3.one)
           .Ease(Holoville.HOTween.EaseType.EaseOutElastic, 0.01f));
        }
        else
        {
            playTime = 0.3f;
            Holoville.HOTween.HOTween.To(awardTran, playTime, new Holoville.HOTween.TweenParms()
           .Prop("localScale", Vector3.one));
        }
    }

    /// <summary>
    /// The count goes up only when the gap was strictly between one and two days. Any other gap,
    /// including days 0 for a player with no history, starts again at 1.
    /// </summary>
    public void OnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        if (days > 1 && days < 2)
        {
            ++signinCount;
        }
        else
        {
            signinCount = 1;
        }

        // After day 7 the streak wraps around. For example, a previous count of 7 with a 1.5-day
        // gap gives 8, which becomes 1.
        if (signinCount > 7)
        {
            signinCount = 1;
        }

        BlackBGControl.Instance.ShowBlackBG(67, 0.2f, 0.7f, EventLayer.Dialog);
        // signinCount is 1 to 7 here, so it indexes the seven day tiles from Show. OnClick
        // therefore needs Show to have run.
        signinItemList[signinCount - 1].GetComponent<SigninItem>().SigninedEffect();
        DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.SecondDialog);

        awardTran.gameObject.SetActive(true);
        // Tweens the bar to the new count, so a count of 4 gives a width of about 221.1.
        Holoville.HOTween.HOTween.To(progressSignin, 0.2f, new Holoville.HOTween.TweenParms()
        .Prop("dimensions", new Vector2(signinCount / 7f * 387, 18)));

        StartCoroutine(DelayAward());
        // Landing on day 1 after a previous count of 3, 5 or 7 pays the First, Second or Third
        // bonus set. In those sets, each coin entry also gets the first Normal reward count added.
        // Every other day-1 case pays one Normal item.
        if (signinCount == 1)
        {
            if (lastSigninCount == 3)
            {
                int  len = SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.First).Length;
                for (int i = 0; i < len; ++i)
                {
                    GameObject awardObj = (GameObject)Instantiate(awardItem);

                    awardObj.transform.parent = awardItemParent;
                    awardObj.transform.localScale = Vector3.one;
                    // Award tiles sit 120 apart starting at x -120, so three items land at -120, 0
                    // and 120.
                    awardObj.transform.localPosition = new Vector3(-120 + i * 120, 0, 0);
                    string iconName = SigninRewardData.Instance.GetIconName((int)SigninRewardData.SigninRewardType.First)[i];
                    int num = SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.First)[i];
                    PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.First)[i] - 1);
                    if (type == PlayerData.ItemType.Coin)
                    {
                        num += SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Normal)[0];
                    }
                                                      
                    awardObj.GetComponent<AwardItem>().InitContinuouItem(iconName, num, type, true);
                    awardIconName.Add(iconName);
                    awardNum.Add(num);
                    awardType.Add((PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.First)[i] - 1));
                    
                }
            }
            else if (lastSigninCount == 5)
            {
                int len = SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Second).Length;
                for (int i = 0; i < len; ++i)
                {
                    GameObject awardObj = (GameObject)Instantiate(awardItem);

                    awardObj.transform.parent = awardItemParent;
                    awardObj.transform.localPosition = new Vector3(-120 + i * 120, 0, 0);
                    awardObj.transform.localScale = Vector3.one;
                    string iconName = SigninRewardData.Instance.GetIconName((int)SigninRewardData.SigninRewardType.Second)[i];
                    int num = SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Second)[i];
                    PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Second)[i] - 1);
                    if (type == PlayerData.ItemType.Coin)
                    {
                        num += SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Normal)[0];
                    }

                    awardObj.GetComponent<AwardItem>().InitContinuouItem(iconName, num, type, true);
                    awardIconName.Add(iconName);
                    awardNum.Add(num);
                    awardType.Add((PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Second)[i] - 1));
                }
            }
            else if (lastSigninCount == 7)
            {
                int len = SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Third).Length;
                for (int i = 0; i < len; ++i)
                {
                    GameObject awardObj = (GameObject)Instantiate(awardItem);

                    awardObj.transform.parent = awardItemParent;
                    awardObj.transform.localPosition = new Vector3(-120 + i * 120, 0, 0);
                    awardObj.transform.localScale = Vector3.one;
                    string iconName = SigninRewardData.Instance.GetIconName((int)SigninRewardData.SigninRewardType.Third)[i];
                    int num = SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Third)[i];
                    PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Third)[i] - 1);
                    if (type == PlayerData.ItemType.Coin)
                    {
                        num += SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Normal)[0];
                    }

                    awardObj.GetComponent<AwardItem>().InitContinuouItem(iconName, num, type, true);
                    awardIconName.Add(iconName);
                    awardNum.Add(num);
                    awardType.Add((PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Third)[i] - 1));
                }
            }
            else
            {
                // A plain restart, including the very first sign-in, grants one centred Normal
                // reward.
                GameObject awardObj = (GameObject)Instantiate(awardItem);

                awardObj.transform.parent = awardItemParent;
                awardObj.transform.localPosition = Vector3.zero;
                awardObj.transform.localScale = Vector3.one;
                string iconName = SigninRewardData.Instance.GetIconName((int)SigninRewardData.SigninRewardType.Normal)[0];
                int num = SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Normal)[0];
                PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Normal)[0] - 1);
                awardObj.GetComponent<AwardItem>().InitContinuouItem(iconName, num, type, true);
                awardIconName.Add(iconName);
                awardNum.Add(num);
                awardType.Add((PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Normal)[0] - 1));
            }
        }
        else
        {
            // Days 2-7 use the reward set whose index equals the day number and take only its
            // first entry.
            GameObject awardObj = (GameObject)Instantiate(awardItem);

            awardObj.transform.parent = awardItemParent;
            awardObj.transform.localPosition = Vector3.zero;
            awardObj.transform.localScale = Vector3.one;
            string iconName = SigninRewardData.Instance.GetIconName(signinCount)[0];
            int num = SigninRewardData.Instance.GetSigninRewardCount(signinCount)[0];
            PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType(signinCount)[0] - 1);
            awardObj.GetComponent<AwardItem>().InitContinuouItem(iconName, num, type, true);
            awardIconName.Add(iconName);
            awardNum.Add(num);
            awardType.Add((PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType(signinCount)[0] - 1));
        }


        // The event carries the previous streak count, not the new one.
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.SignIn,
                                                     new string[] { "用户连续签到天数",lastSigninCount.ToString() });
    }

    /// <summary>
    /// Commits the sign-in. It saves the new count and the nowTime from Init, hides the panels and
    /// the dim, and credits each recorded award by type and amount. The award lists are not cleared
    /// here, so a second call would credit them again.
    /// </summary>
    public void SureButton()
    {
        PublicSceneObject.IsReceiveAndroidBackKeyEvent = true;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        DialogCameraLayerControl.Instance.SetEventLayer(DialogCameraLayerControl.DialogEventLayer.Dialog);
        PlayerData.Instance.SetSignInTimes(signinCount);
        PlayerData.Instance.SetLastSignInDate(nowTime.ToString());
        awardTran.gameObject.SetActive(false);
        signinItemParent.gameObject.SetActive(false);

        BlackBGControl.Instance.HideBlackBG(0f);
        LoadingPage.Instance.ShowMainInterfaceButton();

        for (int i = 0; i < awardIconName.Count; ++i)
        {
            PlayerData.Instance.AddItemNum(awardType[i], awardNum[i]);
        }
    }

    /// <summary>
    /// Fills the three preview tiles from the First set, which needs at least three entries, and
    /// switches the matching label sprite.
    /// </summary>
    public void ContinuouThreeAwardBtn()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        for (int i = 0; i < 3; ++i)
        {
            string iconName = SigninRewardData.Instance.GetIconName((int)SigninRewardData.SigninRewardType.First)[i];
            int num = SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.First)[i];
            PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.First)[i] - 1);
            continuouTranList[i].GetComponent<AwardItem>().InitContinuouItem(iconName, num, type, false);
        }
        continuouDaySprite.SetSprite("3dayreward");
    }

    /// <summary>
    /// Works like ContinuouThreeAwardBtn but uses the Second set.
    /// </summary>
    public void ContinuouFiveAwardBtn()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        for (int i = 0; i < 3; ++i)
        {
            string iconName = SigninRewardData.Instance.GetIconName((int)SigninRewardData.SigninRewardType.Second)[i];
            int num = SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Second)[i];
            PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Second)[i] - 1);
            continuouTranList[i].GetComponent<AwardItem>().InitContinuouItem(iconName, num, type, false);
        }
        continuouDaySprite.SetSprite("5dayreward");
    }

    /// <summary>
    /// Works like ContinuouThreeAwardBtn but uses the Third set.
    /// </summary>
    public void ContinuouSevenAwardBtn()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        for (int i = 0; i < 3; ++i)
        {
            string iconName = SigninRewardData.Instance.GetIconName((int)SigninRewardData.SigninRewardType.Third)[i];
            int num = SigninRewardData.Instance.GetSigninRewardCount((int)SigninRewardData.SigninRewardType.Third)[i];
            PlayerData.ItemType type = (PlayerData.ItemType)(SigninRewardData.Instance.GetSigninRewardType((int)SigninRewardData.SigninRewardType.Third)[i] - 1);
            continuouTranList[i].GetComponent<AwardItem>().InitContinuouItem(iconName, num, type, false);
        }
        continuouDaySprite.SetSprite("7dayreward");
    }
}
