/*
 * Runs a 12-slot prize wheel. A highlight sprite steps around slots laid out on a square ring,
 * speeds up, slows down and stops on a prize drawn from weighted probabilities. InitData turns the
 * weights into running totals and builds the slots. StartTurnplateBtOnClick charges 1000 coins,
 * resets the roll state and calls RunTurnplate. RollTurnplate then schedules itself again through
 * tween completion callbacks until it lands. CanRollTurnplate blocks a new spin until the prize
 * icon has finished scaling in.
 */
using UnityEngine;
using Holoville.HOTween;

public class TurnplateControl : UIBoxBase {

	public Transform AwardItemContainer;
	public Transform TurnplateLattice;
	public Transform Award;
	public bool NewTest;
	private UnityEngine.Object AwardItemObj;
	private Transform AwardItemTran;

	/// <summary>
	/// The 12 slots the roll cycles through.
	/// </summary>
	private int AwardCount = 12;
	/// <summary>
	/// Top-left slot. InitTurnplate measures every slot position from here in steps of ItemWidth
	/// and ItemHight.
	/// </summary>
	private Vector3 FirstItemPos = new Vector3(-117f, 70f, 0f);
	private float ItemHight = 78f, ItemWidth = 78f;

	/// <summary>
	/// Seconds per highlight step. RollTurnplate tweens it through the string "RollStepTime", so
	/// renaming the field breaks those tweens.
	/// </summary>
	[HideInInspector]
	public float RollStepTime = 0f;

	private float RollStepSlowTime;
	private float RollStepFastTime;

	private int CurRollId = 0;
	private int AwardId = 0;

	/// <summary>
	/// Laps completed by the highlight. RollTurnplate uses it as the phase: lap 0 speeds up, lap 4
	/// slows down, and laps 5 and 6 approach the prize and stop.
	/// </summary>
	private int RollCount = 0;

	/// <summary>
	/// Makes CreateAwardId run once per spin. ResetTurnplate sets it back to true.
	/// </summary>
	private bool ChangeAwardId;

	private bool CanRollTurnplate;

	/// <summary>
	/// True only from the end of the slide-in until Hide. It gates the step sound.
	/// </summary>
	private bool IsOpenTurnplate = false;

	/// <summary>
	/// Per-slot weights from TurnplateData, plus their running totals, which CreateAwardId
	/// searches.
	/// </summary>
	private int[] AwardIdRandom = new int[12];
	private int[] AwardIdRandomSum = new int[12];

	private float playTime = 0.4f;
	private Vector3 hidePos = new Vector3(0, 1000f, 0);

	[HideInInspector]
	public tk2dSprite TL;

	private Vector3 AwardTextOriPos = new Vector3(0f, -10f, 0f);
	private Vector3 AwardTextEndPos = new Vector3(0f, 50f, 0f);

	public override void Init(){
		InitData();
	}

	public override void Show(){
		// The panel is reset to the prompt only while no spin is running, so reopening during a
		// spin keeps the rolling display.
		if (CanRollTurnplate) {
			Award.FindChild("Icon").gameObject.SetActive(false);
			Award.FindChild("AwardText").localPosition = AwardTextOriPos;
			Award.FindChild("AwardText").localScale = Vector3.one;
			Award.FindChild("AwardText").gameObject.SetActive(true);
			Award.FindChild("AwardText").GetComponent<TextMesh>().text = "赶快抽取宝物吧";
			Award.FindChild("zhongjiang").gameObject.SetActive(false);
			Award.FindChild("jiangli").gameObject.SetActive(false);
		}
		ActivityCenterControl.Instance.Hide();
		ResetPositon();
		gameObject.SetActive(true);
		BlackBGControl.Instance.ShowBlackBG(19, playTime, 0.5f, EventLayer.UI);
		HOTween.To (this.transform, playTime, new TweenParms().Prop("localPosition", Vector3.zero)
            .Ease(EaseType.EaseInOutBack).OnComplete(ShowCall));
	}

	void ShowCall(){
		IsOpenTurnplate = true;
	}

	public override void Hide(){
		BlackBGControl.Instance.HideBlackBG(playTime);
		IsOpenTurnplate = false;
		UIController.Instance.Hide(UIBoxType.TurnplateBox);
		EventLayerController.Instance.SetEventLayer(EventLayer.UI);
		HOTween.To (this.transform, playTime, new TweenParms().Prop("localPosition", -hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
	}

	public override void BackOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
		UIController.Instance.Show(UIBoxType.ActivityCenterBox);
	}

	private void ResetPositon() {
		transform.localPosition = hidePos;
	}

	void HideCall() {
		gameObject.SetActive(false);
	}

	private void InitData() {
		RollStepSlowTime = 0.2f;
		RollStepTime = RollStepSlowTime;
		RollStepFastTime = 0.01f;

		CurRollId = 0;
		AwardId = 0;

		RollCount = 0;

		ChangeAwardId = true;

		CanRollTurnplate = true;

		NewTest = true;

		if (CanRollTurnplate) {
			Award.FindChild("zhongjiang").gameObject.SetActive(false);
			Award.FindChild("jiangli").gameObject.SetActive(false);
			Award.FindChild("Icon").gameObject.SetActive(false);
			Award.FindChild("AwardText").localPosition = AwardTextOriPos;
			Award.FindChild("AwardText").localScale = Vector3.one;
			Award.FindChild("AwardText").gameObject.SetActive(true);
			Award.FindChild("AwardText").GetComponent<TextMesh>().text = "赶快抽取宝物吧";
		}

		// The arrays have a fixed size of 12. Slots beyond GetItemCount keep a weight of 0.
		int length = TurnplateData.Instance.GetItemCount();
		for (int i = 0; i < length; i++) {
			AwardIdRandom[i] = TurnplateData.Instance.GetProbability(i);
		}
		// Builds running totals. For example, weights 10, 20, 30 give 10, 30, 60, so slot 1 wins
		// draws 11 to 30. The inner loop re-adds from index 0 for each i.
		AwardIdRandomSum[0] = AwardIdRandom[0];
		for (int i = 1; i < AwardIdRandom.Length; i++) {
			for (int j = 0; j <= i; j++) {
				AwardIdRandomSum[i] += AwardIdRandom[j];
			}
		}
		InitTurnplate();
	}

	private void InitTurnplate() {
		// Slots are built only on the first call, while the prefab is still unloaded.
		if (AwardItemObj == null) {
			AwardItemObj = Resources.Load("UIScene/TurnplateAwardItem");
			for (int i = 0; i < AwardCount; i++) {
				AwardItemTran = ((GameObject)(Instantiate(AwardItemObj))).transform;
				AwardItemTran.parent = AwardItemContainer;
				AwardItemTran.name = "AwardItem" + i;
				tk2dSprite AwardIcon = AwardItemTran.FindChild("Icon").GetComponent<tk2dSprite>();
				string spriteName = TurnplateData.Instance.GetSpriteName(i);
				int count = TurnplateData.Instance.GetAwardCount(i);
				int CountNum = 0;
				int tempcount = count;
				// Counts the decimal digits. For example, 250 gives 3, and 0 gives 0.
				while(tempcount > 0) {
					tempcount = tempcount / 10;
					CountNum++;
				}
				AwardIcon.transform.FindChild("Count").GetComponent<tk2dTextMesh>().text = count.ToString();
				// Shifts the "X" left by 11.5 per digit. For 250, x = -(12 + 34.5) = -46.5.
				AwardIcon.transform.FindChild("Count").FindChild("X").localPosition = new Vector3 (-(12f + CountNum * 11.5f), 5, 0);
				AwardIcon.SetSprite(spriteName);
				if (spriteName.CompareTo("jin_qi_xi") == 0 || spriteName.CompareTo("huo_qi_xi") == 0 || spriteName.CompareTo("di_qi_xi") == 0 || spriteName.CompareTo("feng_qi_xi") == 0 || spriteName.CompareTo("guang_qi_xi") == 0) {
						AwardIcon.transform.FindChild("Count").FindChild("X").gameObject.SetActive(true);
						AwardIcon.scale = new Vector3(0.5f, 0.5f, 1f);
				}
				else if(spriteName.CompareTo("golden_1") == 0 || spriteName.CompareTo("golden_2") == 0) {

					AwardIcon.transform.FindChild("Count").FindChild("X").gameObject.SetActive(false);
					AwardIcon.scale = new Vector3(0.7f, 0.7f, 1f);
				}
				else {
					AwardIcon.transform.FindChild("Count").FindChild("X").gameObject.SetActive(true);
					AwardIcon.scale = new Vector3(0.4f, 0.4f, 1f);
				}
				// Places slots clockwise around a 4 by 4 square. Slots 0 to 3 fill the top row, 4
				// to 6 go down the right side, 7 to 9 run back along the bottom, and 10 and 11 go
				// up the left side. For example, slot 5 sits at (117, -86).
				if (i < 4) {
					AwardItemTran.localPosition = new Vector3(FirstItemPos.x + ItemWidth * i, FirstItemPos.y, FirstItemPos.z);
				}
				else if (i < 7) {
					AwardItemTran.localPosition = new Vector3(FirstItemPos.x + ItemWidth * 3, FirstItemPos.y - ItemHight * (i - 3) , FirstItemPos.z);
				}
				else if (i < 10) {
					AwardItemTran.localPosition = new Vector3(FirstItemPos.x + ItemWidth * (9 - i), FirstItemPos.y - ItemHight * 3 , FirstItemPos.z);
				}
				else if (i < 12) {
					AwardItemTran.localPosition = new Vector3(FirstItemPos.x, FirstItemPos.y - ItemHight * (12 - i) , FirstItemPos.z);
				}
			}
		}
	}

	public void RunTurnplate() {
		// The lattice sprite is looked up again for each spin. The fade and shake tweens act on
		// it.
		TL = TurnplateLattice.GetComponent<tk2dSprite>();
		RollTurnplate();
	}

	private void RollTurnplate() {
		// The lap counter increases as the highlight leaves slot 11.
		if ((CurRollId + 1) % AwardCount == 0) {
			RollCount++;
		}
		// The panel mirrors the slot under the highlight before the highlight moves on.
		ShowAward(CurRollId, true);
		CurRollId = (CurRollId + 1) % AwardCount;
		switch (RollCount) {
		case 0:
			// changing_time keeps the speed tween from being started again on every step of the
			// lap. SetChangingFalse clears it when the tween ends.
			if (!changing_time) {
				changing_time = true;
				// Over 4 seconds, the per-step time shrinks from 0.2 to 0.01.
				HOTween.To (this, 4f, new TweenParms ().Prop ("RollStepTime", RollStepFastTime).OnComplete (SetChangingFalse));
			}
			break;
		case 4:
			if (!changing_time) {
				changing_time = true;
				HOTween.To (this, 5f, new TweenParms ().Prop ("RollStepTime", RollStepSlowTime).OnComplete (SetChangingFalse));
			}
			break;
		case 5:
			// The prize is drawn at the start of lap 5, once per spin.
			if (ChangeAwardId) {
				CreateAwardId();
				ChangeAwardId = false;
			}
			// For prizes at slot 4 or later, slowing starts within two slots of the prize, and the
			// spin stops in this lap. Smaller ids need the wrap into lap 6.
			if (AwardId >= 4) {
				if (CurRollId + 2 >= AwardId) {
					// Any running tween on RollStepTime is completed first, so it can't overwrite
					// the added delay.
					if (HOTween.IsTweening (this)) {
						HOTween.Complete(this);
					}
					RollStepTime += 0.4f;
					// After the advance, CurRollId is one past the slot just shown. Matching
					// AwardId + 1 means the highlight sits on the prize.
					if (CurRollId == (AwardId + 1) % AwardCount) {
						if (HOTween.IsTweening (this)) {
							HOTween.Complete(this);
						}
						HOTween.Shake(TL, 1f, new TweenParms().Prop("color", Color.white), 0.5f, 0.2f);
						DealWithAwardData(AwardId);
						return;
					}
				}
			}
			else {
				// For a low AwardId, this slows the last slots of lap 5. For example, with AwardId
				// 1 it starts at CurRollId 11.
				if (AwardId + AwardCount - CurRollId <= 2) {
					if (HOTween.IsTweening (this)) {
						HOTween.Complete(this);
					}
					RollStepTime += 0.2f;
				}
			}
			break;
		case 6:
			// Lap 6 adds 0.2 seconds per step until the highlight reaches the prize, and then pays
			// it out.
			if (CurRollId == (AwardId + 1) % AwardCount) {
				if (HOTween.IsTweening (this)) {
					HOTween.Complete(this);
				}
				HOTween.Shake(TL, 1f, new TweenParms().Prop("color", Color.white), 0.5f, 0.2f);
				DealWithAwardData(AwardId);
				return;
			}
			if (HOTween.IsTweening (this)) {
				HOTween.Complete(this);
			}
			RollStepTime += 0.2f;
			break;
		default:
			break;
		}
		AwardItemTran = AwardItemContainer.FindChild("AwardItem" + CurRollId);
		// NewTest is set true in InitData, so the fade-out, move and fade-in path runs. The else
		// branch slides the lattice to the slot instead.
		if (NewTest) {
			ChanegeTLPosToHide();
		}
		else {
			HOTween.To(TurnplateLattice, RollStepTime, new TweenParms().Prop("localPosition", AwardItemTran.localPosition).OnComplete(RollTurnplate));
		}
	}

	private void ChanegeTLPosToHide() {
		// The step is half a fade-out and 0.3 of a fade-in. ChangeTLPosToShow moves the lattice
		// while it is invisible and then calls RollTurnplate again.
		HOTween.To(TL, RollStepTime * 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseInBounce).OnComplete(ChangeTLPosToShow));
	}

	private void ChangeTLPosToShow() {
		if (IsOpenTurnplate) {
			AudioManger.Instance.PlaySound(AudioManger.SoundName.Turnplate);
		}
		TurnplateLattice.localPosition = AwardItemTran.localPosition;
		HOTween.To(TL, RollStepTime * 0.3f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseOutBounce).OnComplete(RollTurnplate));
	}

	private bool changing_time;

	void SetChangingFalse() {
		changing_time = false;
	}

	private int temp_id;

	private void CreateAwardId() {
		// Range's upper bound is exclusive, so this gives 100 to 10099, divided down to 1 to 100.
		temp_id = UnityEngine.Random.Range (100, 10100) / 100;
		if (temp_id > 100) {
			temp_id = 100;
		}
		// Picks the first slot whose running total reaches the draw. If none does, AwardId keeps
		// its earlier value.
		for (int i = 0; i < AwardIdRandom.Length; i++) {
			if (temp_id <= AwardIdRandomSum[i]) {
				AwardId = i;
				break;
			}
		}
	}

	private void ResetTurnplate() {
		RollStepTime = RollStepSlowTime;
		// A spin that starts past slot 6 gets RollCount -1, so lap counting begins at 0 after the
		// highlight wraps. The partial lap before that doesn't count.
		if (CurRollId > 6) {
			RollCount = -1;
		}
		else {
			RollCount = 0;
		}
		ChangeAwardId = true;
		Award.FindChild("AwardText").localPosition = AwardTextOriPos;
		Award.FindChild("AwardText").gameObject.SetActive(false);
		Award.FindChild("Icon").gameObject.SetActive(false);
		Award.FindChild("zhongjiang").gameObject.SetActive(false);
		Award.FindChild("jiangli").gameObject.SetActive(false);
	}

	/// <summary>
	/// ShowAward without isRolling plays the reveal. AddAward then records the prize in
	/// TurnplateData.
	/// </summary>
	private void DealWithAwardData(int awardId) {
		ShowAward(awardId);
		TurnplateData.Instance.AddAward(awardId);
	}

	private void ShowAward(int awardId, bool isRolling = false) {
		int count = TurnplateData.Instance.GetAwardCount(awardId);
		string spriteName = TurnplateData.Instance.GetSpriteName(awardId);

		Award.FindChild("Icon").gameObject.SetActive(true);
		// While rolling, only the icon is updated. The win labels and the count stay hidden.
		if (!isRolling) {
			Award.FindChild("zhongjiang").gameObject.SetActive(true);
			Award.FindChild("jiangli").gameObject.SetActive(true);
		}
		tempSprite = Award.FindChild("Icon").GetComponent<tk2dSprite>();
		Vector3 tempScale;
		int CountNum = 0;
		int tempcount = count;
		while(tempcount > 0) {
			tempcount = tempcount / 10;
			CountNum++;
		}
		tempSprite.transform.FindChild("Count").GetComponent<tk2dTextMesh>().text = count.ToString();
		// Places the "X" 20 units further left for each digit of the count.
		tempSprite.transform.FindChild("Count").FindChild("X").localPosition = new Vector3 (-(20f + CountNum * 20f), 8f, 0);
		tempSprite.SetSprite(spriteName);
		if (spriteName.CompareTo("golden_1") == 0) {
			tempScale = new Vector3(2f, 2f, 2f);
		}
		else if (spriteName.CompareTo("golden_2") == 0) {
			tempScale = new Vector3(1.6f, 1.6f, 1.6f);
		}
		else {
			tempScale = new Vector3(0.8f, 0.8f, 1f);
		}
		if (!isRolling) {
			tempSprite.transform.FindChild("Count").gameObject.SetActive(true);
			tempSprite.transform.FindChild("Count").FindChild("X").gameObject.SetActive(true);
			tempSprite.scale = Vector3.zero;
			// When this scale-in ends, ShowAwardCallBack allows the next spin.
			HOTween.To (tempSprite, 0.8f, new TweenParms().Prop("scale", tempScale).Ease(EaseType.EaseOutBack).OnComplete(ShowAwardCallBack));

			tempSprite.transform.FindChild("Count").localScale = Vector3.zero;
			HOTween.To (tempSprite.transform.FindChild("Count"), 1.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));

			ShowAwardTextEffect();
		}
		else {
			tempSprite.transform.FindChild("Count").gameObject.SetActive(false);
			tempSprite.transform.FindChild("Count").FindChild("X").gameObject.SetActive(false);
			tempSprite.scale = tempScale;
			tempSprite.transform.FindChild("Count").localScale = Vector3.one;

		}

	}

	private void ShowAwardTextEffect() {
		tempTextTran = Award.FindChild("AwardText");
		tempTextTran.localPosition = AwardTextOriPos;
		tempTextTran.localScale = Vector3.zero;
		// Uses the AwardId field, not the awardId parameter, for the prize name.
		tempTextTran.GetComponent<TextMesh>().text = "恭喜获得" + TurnplateData.Instance.GetAwardName(AwardId);
		tempTextTran.gameObject.SetActive(true);
		HOTween.To(tempTextTran, 1.2f, new TweenParms().Prop("localPosition", AwardTextEndPos).Ease(EaseType.EaseOutBack));
		HOTween.To(tempTextTran, 1.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
	}

	[HideInInspector]
	public tk2dSprite tempSprite;
	[HideInInspector]
	public Transform tempTextTran;

	void ShowAwardCallBack() {
		CanRollTurnplate = true;
	}

	private void CloseTurnplateBtOnClick() {
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
		UIController.Instance.Show(UIBoxType.ActivityCenterBox);
	}

	private void StartTurnplateBtOnClick() {
		// This rejects presses until the previous prize has finished revealing.
		if (!CanRollTurnplate) {
			AudioManger.Instance.PlaySound(AudioManger.SoundName.ClickError);
			Debug.Log("Rolling....");
			return;
		}
		int coinNum = PlayerData.Instance.GetItemNum(ItemType.Coin.ToString());
		// A spin costs 1000 coins. With fewer, the gift box opens or payment product 2 starts,
		// depending on GetGiftPayType, and no spin happens.
		if (coinNum < 1000) {
			AudioManger.Instance.PlaySound(AudioManger.SoundName.ClickError);
			if (PlayerData.Instance.GetGiftPayType()) {
				Hide();
				GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
			}
			else {
				PayBuild.PayBuildPayManage.Instance.Pay(2, BuyCoinCallBack);
			}
			return;
		}
		coinNum -= 1000;
		PlayerData.Instance.SetItemNum(ItemType.Coin.ToString(), coinNum);

		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		// The reset has to come before RunTurnplate so the spin starts from slow speed with a
		// fresh lap count and a new prize draw.
		ResetTurnplate();
		RunTurnplate();
		CanRollTurnplate = false;
	}

	private void BuyCoinCallBack(string result) {
		// Only the exact string "Success" grants 10000 coins.
		if (result.CompareTo("Success") == 0) {
			PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 10000);
		} else {
			Debug.Log("支付失败");
		}
	}
}
