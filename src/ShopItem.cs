/*
 * Drives one shop entry: it fills the labels and icons, and it credits the player after a
 * successful payment. SetBuyType and SetGiftType must be called first, because every other setter
 * branches on buyType or giftType. SetNumberText parses and stores the counts that PayCallBack
 * later credits. SetPayCodeIndex picks the index passed to Pay. BuyOnClick starts the payment, and
 * PayCallBack handles the result string. On "Success" it grants the bought item, or sets the
 * permanent double-coin flag, and then adds the gift.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 商品基类，动态创建商品用
/// </summary>
public class ShopItem : MonoBehaviour {
   
    /// <summary>
    /// Only parsed for Coin and Jewel items. It stays 0 for DoubleCoin, so nothing is credited from
    /// it for that type.
    /// </summary>
    private int buyCount = 0;       //购买数量
    private int giftCount = 0;      //礼物赠送数量
    private int cost = 0;           //价格

    public GameObject DiscountGO;           //折扣GameObject
    public EasyFontTextMesh DiscountText;   //折扣Text
    public EasyFontTextMesh PowerText;      //体力文字
    public EasyFontTextMesh BuyButtonText;  //买按钮上的价格Text

    public EasyFontTextMesh NameText;       //商品名Text
    public tk2dSprite IconSprite;           //Icon

    public GameObject DoubleCoin;           //双倍服神购买的
    public GameObject CoinGiftCount, JewelGiftCount, JewelCount;            //钻石、金币数量附赠文本

    /// <summary>
    /// Holds the enum's default until SetBuyType matches a string.
    /// </summary>
    private ShopItemType buyType;           //购买的物品类型
    private ShopItemType giftType;          //赠送的物品类型

    /// <summary>
    /// （PayBuild代码）支付弹框数据命名
    /// </summary>
    private int payCodeIndex = 0;

    public void SetNameText( string name)
    {
        // DoubleCoin items hide the name label and show their text through SetNumberText instead.
        if( buyType == ShopItemType.DoubleCoin)
        {
            NameText.gameObject.SetActive(false);
        }
        else
        {
            NameText.gameObject.SetActive(true);
            NameText.text = name;
        }
    }

    public void SetDiscountText( string text)
    {
        // Only the exact string "0" hides the badge. The text must not be null, or the CompareTo
        // call throws.
        if( text.CompareTo( "0") == 0)
        {
            DiscountGO.SetActive(false);
        }
        else
        {
            DiscountGO.SetActive(true);
            // A Power gift shows its text in PowerText and hides DiscountText. Every other gift
            // type does the reverse, so only one of the two is ever active.
            if( giftType == ShopItemType.Power)
            {
                DiscountText.gameObject.SetActive(false);
                PowerText.gameObject.SetActive(true);
                PowerText.text = text;
            }
            else
            {
                PowerText.gameObject.SetActive(false);
                DiscountText.gameObject.SetActive(true);
                DiscountText.text = text;
            }
        }
    }

    public void SetBuyButtonText( int cost)
    {
        // Once the permanent double-coin flag is 1, the button shows a fixed label and the cost is
        // not stored. buyType must already be set.
        if( buyType == ShopItemType.DoubleCoin && PlayerData.Instance.GetForeverMultipleCoin() == 1)
        {
            BuyButtonText.text = "已激活";
        }
        else
        {
            this.cost = cost;
            BuyButtonText.text = cost + "元";
        }
    }

    public void SetIconSprite( string name)
    {
        // Scale is set on every call, so an item that changes type away from DoubleCoin gets unit
        // scale back.
        if( buyType == ShopItemType.DoubleCoin)
        {
            IconSprite.scale = new Vector3( 1.2f,1.2f,1.2f);
        }
        else
        {
            IconSprite.scale = Vector3.one;
        }
        IconSprite.SetSprite( name);
    }

    public void SetNumberText( string buyCount,string giftCount,string buyIconName,string giftIconName)
    {
        switch( buyType)
        {
            // The DoubleCoin case shows buyCount with a suffix, but does not parse it or
            // giftCount, so both fields keep their previous values.
            case ShopItemType.DoubleCoin:
                DoubleCoin.GetComponent<EasyFontTextMesh>().text = buyCount+ "购买";
                DoubleCoin.SetActive( true);
                JewelCount.SetActive(false);
                JewelGiftCount.SetActive( false);
                CoinGiftCount.SetActive( false);
                break;
            case ShopItemType.Coin:
                // Both strings must parse as integers, or int.Parse throws before any layout is
                // changed.
                this.buyCount = int.Parse(buyCount);
                this.giftCount = int.Parse(giftCount);
                // FindChild searches only direct children with these exact names. If a child is
                // missing, GetComponent is called on null.
                CoinGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                CoinGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+"+giftCount;
                CoinGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                CoinGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(giftIconName);
                DoubleCoin.SetActive(false);
                JewelCount.SetActive(false);
                JewelGiftCount.SetActive(false);
                CoinGiftCount.SetActive(true);
                break;
            case ShopItemType.Jewel:
                this.buyCount = int.Parse(buyCount);
                this.giftCount = int.Parse(giftCount);
                // A Jewel item with no gift uses the single-count layout. Any other gift type uses
                // the buy-plus-gift layout.
                if( giftType == ShopItemType.Null)
                {
                    JewelCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                    JewelCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                    DoubleCoin.SetActive(false);
                    JewelCount.SetActive(true);
                    JewelGiftCount.SetActive(false);
                    CoinGiftCount.SetActive(false);
                }
                else
                {
                    JewelGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                    JewelGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + giftCount;
                    JewelGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                    JewelGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(giftIconName);
                    DoubleCoin.SetActive(false);
                    JewelCount.SetActive(false);
                    JewelGiftCount.SetActive(true);
                    CoinGiftCount.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Matches exact, case-sensitive names. An unmatched string, including "Power", leaves buyType
    /// unchanged. Null and Power types fall through SetNumberText without changing any layout.
    /// </summary>
    public void SetBuyType( string typeStr)
    {
        switch( typeStr)
        {
            case "Null":
                buyType = ShopItemType.Null;
                break;
            case "DoubleCoin":
                buyType = ShopItemType.DoubleCoin;
                break;
            case "Coin":
                buyType = ShopItemType.Coin;
                break;
            case "Jewel":
                buyType = ShopItemType.Jewel;
                break;
        }
    }

    /// <summary>
    /// Matches exact, case-sensitive names. An unmatched string, including "DoubleCoin", leaves
    /// giftType unchanged.
    /// </summary>
    public void SetGiftType( string typeStr)
    {
        switch( typeStr)
        {
            case "Null":
                giftType = ShopItemType.Null;
                break;
            case "Power":
                giftType = ShopItemType.Power;
                break;
            case "Coin":
                giftType = ShopItemType.Coin;
                break;
            case "Jewel":
                giftType = ShopItemType.Jewel;
                break;
        }
    }

    /// <summary>
    /// 设(PayBuild)支付商品索引名
    /// </summary>
    public void SetPayCodeIndex( int index)
    {
        payCodeIndex = index;
    }

    private void BuyOnClick()
    {
        // The sound plays before the check, so clicking an already-activated DoubleCoin item still
        // plays it but starts no payment.
        AudioManger.Instance.PlaySound( AudioManger.SoundName.CashMachine);
        if (buyType == ShopItemType.DoubleCoin && PlayerData.Instance.GetForeverMultipleCoin() == 1)
        {
            return;
        }
        //点击去支付
        PayBuild.PayBuildPayManage.Instance.Pay(payCodeIndex, PayCallBack);
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    private void PayCallBack( string result)
    {
        // Only the exact result "Success" credits anything. Any other string just logs, and a null
        // result throws.
        if( result.CompareTo( "Success") == 0)
        {
            // Example: a Coin item with buyCount 100, a Coin gift and giftCount 20 adds 100 coins
            // here and 20 below. The event reports 120.
            switch (buyType)
            {
                case ShopItemType.DoubleCoin:
                    // Setting the flag and relabelling the button together make later clicks
                    // return early in BuyOnClick and SetBuyButtonText.
                    PlayerData.Instance.SetForeverMultipleCoin();
                    CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_DoubleCoin_forever, "用户钻石数", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    BuyButtonText.text = "已激活";
                    break;
                case ShopItemType.Coin:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, buyCount);
                    CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_Gold_, (buyCount + giftCount).ToString(), "用户钻石数", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    break;
                case ShopItemType.Jewel:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, buyCount);
                    CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_Jewel_, (buyCount + giftCount).ToString(), "用户钻石数", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    break;
            }
            
            // The gift is credited separately from the buy switch, using giftCount from the last
            // SetNumberText call.
            switch (giftType)
            {
                case ShopItemType.Null:
                    break;
                case ShopItemType.Coin:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, giftCount);
                    break;
                case ShopItemType.Jewel:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, giftCount);
                    break;
                case ShopItemType.Power:
                    // A Power gift is added through AddStrength rather than AddItemNum.
                    PlayerData.Instance.AddStrength( giftCount);
                    break;
            }
        }
        else
        {
            Debug.Log("Fail");
        }
    }
}
