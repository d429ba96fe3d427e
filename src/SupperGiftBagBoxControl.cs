/*
 * Runs the super gift bag popup. Init builds five gift items in a row, and Show brings the box in
 * with an effect that depends on the quality setting. Hide slides it out and then restores the
 * audio. Buying costs 88 jewels: it plays each item's hint, deducts the jewels and adds every
 * gift's count to the player's items.
 */
using UnityEngine;
using Holoville.HOTween;

public class SupperGiftBagBoxControl : UIBoxBase
{
	public Transform SuperGiftContainer;
	public ParticleSystem KuiZengPS;

	private Transform SuperGiftItemTran;

	/// <summary>
	/// Layout for InitGiftItem: item i sits at x = -145 + 72.5 * (i - 1), so items 1 to 5 run from
	/// -145 to 145.
	/// </summary>
	private Vector3 FirstItemPos;
	private float ItemWidth;
	private UnityEngine.Object GiftItemObj;

	private int GiftCount;

	private float playTime = 0.4f;
	private Vector3 hidePos = new Vector3(0, 1000f, 0);

	public override void Init(){
		InitData();
	}

	public override void Show(){
		// High quality plays the particle system and a looping firework sound, and pauses the
		// music. HideCall undoes the sound and the music.
		if (QualitySetting.IsHighQuality) {
			KuiZengPS.gameObject.SetActive(true);
			KuiZengPS.Play();
			AudioManger.Instance.PauseMusic();
			AudioManger.Instance.PlaySound(AudioManger.SoundName.FireWorkLoop);
		}
		else {
			KuiZengPS.gameObject.SetActive(false);
		}
		gameObject.SetActive(true);
		// This call reads playTime before it is reassigned below, so it gets 0.4 on the first show
		// and afterwards the last value set.
		BlackBGControl.Instance.ShowBlackBG(9, playTime, 0.5f, EventLayer.UI);
		// High quality grows the box from zero scale with an elastic ease. Otherwise it slides
		// down from y 1000 to the centre.
		if (QualitySetting.IsHighQuality) {
			playTime = 0.5f;
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.zero;
			HOTween.To (this.transform, playTime, new TweenParms ().Prop ("localScale", Vector3.one).Ease (EaseType.EaseOutElastic));
		}
		else {
			playTime = 0.3f;
			transform.localPosition = hidePos;
			transform.localScale = Vector3.one;
			HOTween.To (this.transform, playTime, new TweenParms ().Prop ("localPosition", Vector3.zero).Ease (EaseType.EaseInOutBack));
		}
	}

	public override void Hide(){
		playTime = 0.3f;
		BlackBGControl.Instance.HideBlackBG(playTime);
		UIController.Instance.Hide(UIBoxType.SupperGiftBagBox);
		EventLayerController.Instance.SetEventLayer(EventLayer.UI);
		// The box leaves toward y -1000. Deactivation waits for HideCall, after the tween ends.
		HOTween.To (this.transform, playTime, new TweenParms ().Prop ("localPosition", -hidePos).Ease (EaseType.EaseInOutBack).OnComplete (HideCall));
	}

	public override void BackOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
	}

	void HideCall() {
		AudioManger.Instance.StopSound(AudioManger.SoundName.FireWorkLoop);
		AudioManger.Instance.UnPauseMusic();
		gameObject.SetActive(false);
	}

	private void InitData() {
		GiftCount = 5;
		FirstItemPos = new Vector3(-145f, -140f, 0f);
		ItemWidth = 72.5f;
		InitGiftItem();
	}

	private void InitGiftItem(){
		if (GiftItemObj == null) {
			// The prefab is loaded once and then reused by later calls.
			GiftItemObj = Resources.Load("UIScene/SuperGiftItem");
		}
		for (int i = 1; i <= GiftCount; i++) {
			SuperGiftItemTran = ((GameObject)(Instantiate(GiftItemObj))).transform;
			// BuyGiftBag finds items by this exact name, so the "SuperGiftItem" + i pattern must
			// match in both places.
			SuperGiftItemTran.name = "SuperGiftItem" + i;
			SuperGiftItemTran.parent = SuperGiftContainer;
			SuperGiftItemTran.localPosition = new Vector3(FirstItemPos.x + ItemWidth * (i - 1), FirstItemPos.y, 0f);
			SuperGiftItemTran.GetComponent<SuperGiftItem>().InitItem(i);
		}
	}

	private void AddGiftToData() {
		for (int i = 1; i <= GiftCount; i++) {
			// Ids run from 1 to GiftCount, the same ids that InitGiftItem passes to each item.
			string type = SuperGiftBagData.Instance.GetItemType(i);
			int count = SuperGiftBagData.Instance.GetGiftCount(i);
			PlayerData.Instance.AddItemNum(type, count);
		}
	}

	private void BuyGiftBag() {
		int jewelNum = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel);
		// With fewer than 88 jewels, the jewel gift box opens instead, and nothing is deducted or
		// granted.
		if (jewelNum < 88) {
			GiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
			return;
		}
		for (int i = 1; i <= GiftCount; i++) {
			SuperGiftContainer.FindChild("SuperGiftItem" + i).GetComponent<SuperGiftItem>().ShowHintText(i);
		}
		AudioManger.Instance.PlaySound(AudioManger.SoundName.GetAward);
		jewelNum -= 88;
		PlayerData.Instance.SetItemNum(PlayerData.ItemType.Jewel, jewelNum);
		AddGiftToData();
	}

	private void BuyGiftBagCallBack(string result) {
		// Only the exact string "Success" grants 200 jewels. Any other result just logs.
		if (result.CompareTo("Success") == 0) {
			PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, 200);
		} else {
			Debug.Log("支付失败");
		}
	}

	private void CloseBtOnClick() {
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}

	private void BuyBtOnClick() {
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		BuyGiftBag();
	}
}
