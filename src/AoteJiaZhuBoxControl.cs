using UnityEngine;
using PayBuild;

/// <summary>
/// The hero bundle box, opened from the hero box: every hero not owned, for one payment. The hero
/// box grants them (BuyAoteJiaZhuCallBack).
/// </summary>
public class AoteJiaZhuBoxControl : UIBoxBase
{
    public static AoteJiaZhuBoxControl Instance;

    public Transform ItemContainer;

    /// <summary>
    /// Set right after the bundle is bought, while its sound plays.
    /// </summary>
    [HideInInspector]
    public bool isAoteJiaZhu;

    private UnityEngine.Object AoteJiazhuItemObj;
    private Vector3 FirstItemPos = new Vector3(-200f, 0f, 0f);
    private float ItemWidth = 100f;


    /// <summary>
    /// Kept from the scene's start, as the hero box reads isAoteJiaZhu before the first Show; the
    /// box starts hidden.
    /// </summary>
    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// One item per hero, named "AoteJiazhuItem" + hero id; ModelData holds 5 rows per hero.
    /// </summary>
    public override void Init()
    {
        AoteJiazhuItemObj = Resources.Load("UIScene/AoteJiazhuItem");
        for (int i = 1; i <= ModelData.Instance.GetDataRow() / 5; i++)
        {
            Transform item = ((GameObject)Instantiate(AoteJiazhuItemObj)).transform;
            item.parent = ItemContainer;
            item.name = "AoteJiazhuItem" + i;
            item.GetComponent<AoteJiazhuItem>().Init(i);
        }
    }

    /// <summary>
    /// Lines up the heroes not owned from the left; the owned ones are hidden.
    /// </summary>
    public override void Show()
    {
        int[] stateIds = PlayerData.Instance.GetModelState();
        int index = 0;
        for (int i = 1; i <= ItemContainer.childCount; i++)
        {
            bool owned = false;
            for (int j = 0; j < stateIds.Length; j++)
            {
                if (stateIds[j] / 100 == i)
                {
                    owned = true;
                }
            }
            Transform item = ItemContainer.FindChild("AoteJiazhuItem" + i);
            item.gameObject.SetActive(!owned);
            if (!owned)
            {
                item.localPosition = new Vector3(FirstItemPos.x + ItemWidth * index, FirstItemPos.y, FirstItemPos.z);
                index++;
            }
        }
        SlideIn();
    }

    /// <summary>
    /// The hero box under it is the box shown again.
    /// </summary>
    public override void Hide()
    {
        SlideOut(UIBoxType.AoteJiazhuBox);
    }

    public override void BackOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
    }

    private void CloseBtOnClick()
    {
        BackOnClick();
    }

    private void BuyBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
        PayBuildPayManage.Instance.Pay(9, BuyCallBack);
    }

    /// <summary>
    /// The hero box's callback grants the heroes; paid, the box closes.
    /// </summary>
    private void BuyCallBack(string result)
    {
        ModelBox.Instance.SendMessage("BuyAoteJiaZhuCallBack", result);
        if (result.CompareTo("Success") == 0)
        {
            Hide();
        }
    }
}
