/*
 * Fills one gift-bag card from AccessGiftBagData and grants its contents once a payment succeeds.
 * InitItem must run first, because it stores the id and caches the item types and counts that the
 * pay callback later adds to the player. A click pays with the bag's pay id, and only a "Success"
 * result grants the cached items.
 */
using UnityEngine;
using System.Collections.Generic;
using PayBuild;

public class GiftBagItem : MonoBehaviour {

	public tk2dSprite Icon;
	public TextMesh Discount;
	public TextMesh Price;

	private int ThisId;

	public List<Transform> GiftList=new List<Transform>();

	private List<string> GiftType=new List<string>();
	private List<int> Count=new List<int>();

	public void InitItem(int id){
		ThisId=id;
		SetGiftBagIcon();
		SetGiftBagDiscount();
		SetGiftBagPrice();
		SetGiftList();
	}

	void SetGiftBagIcon(){
		Icon.SetSprite(AccessGiftBagData.Instance.GetGiftBagIcon(ThisId));
	}
	void SetGiftBagDiscount(){
		string discountValue=(AccessGiftBagData.Instance.GetGiftBagDiscount(ThisId)).ToString();
		Discount.text=discountValue+" 折";
	}
	void SetGiftBagPrice(){
		string priceValue=(AccessGiftBagData.Instance.GetGiftBagPrice(ThisId)).ToString();
		Price.text=priceValue+" 元";
	}

	/// <summary>
	/// Each '|'-separated entry is split on ':' and only fields 1, 2 and 3 are used, as item type,
	/// count and icon name; for example "a:Coin:50:coin" gives 50 of Coin with the icon "coin".
	/// </summary>
	void SetGiftList(){
		string giftStr=AccessGiftBagData.Instance.GetGiftStr(ThisId);
		string[] giftStrArr=giftStr.Split('|');
		GiftType.Clear();
		Count.Clear();
		for(int i=0;i<giftStrArr.Length;i++){
			string[] temp = giftStrArr[i].Split(':');
			string itemType=temp[1];
			int itemCount=int.Parse(temp[2]);
			string iconName=temp[3];
			GiftType.Add(itemType);
			Count.Add(itemCount);
			
			// Entry i fills GiftList[i], so the list needs at least as many slots as the string
			// has entries.
			GiftList[i].FindChild("Count").GetComponent<tk2dTextMesh>().text=itemCount.ToString();
			tk2dSprite sp=GiftList[i].FindChild("Icon").GetComponent<tk2dSprite>();
			sp.SetSprite(iconName);
			sp.scale=new Vector3(0.2f,0.2f,0.2f);
			sp.transform.localPosition=new Vector3(0,-5,0);
			sp.transform.FindChild("BG").gameObject.SetActive(false);
		}
	}

	void BuyGiftBagPayCallBack(string result){
		//成功才逐步增加;
		if(result.CompareTo("Success")==0){
			//增加奖励;
			for(int i=0;i<GiftType.Count;i++){
				PlayerData.Instance.AddItemNum(GiftType[i],Count[i]);
			}
		}else{
			Debug.Log("pay fail");
		}
		// The player data is logged whether or not the payment succeeded.
		PlayerData.Instance.TestDataLog();

	}
	void GetBagBtOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		PayBuildPayManage.Instance.Pay(AccessGiftBagData.Instance.GetPayId(ThisId),BuyGiftBagPayCallBack);
	}
}
