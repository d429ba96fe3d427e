/*
 * Top-bar panel that shows the player's coin and jewel counts and slides in when shown. Its back
 * button calls whatever handler Show was given. While enabled, it listens to the player data
 * change events and animates each number from the value on screen to the new value.
 */
using UnityEngine;
using Holoville.HOTween;
using PayBuild;

public class MoneyBox : MonoBehaviour {

	public delegate void BackOnClickHandler();

	/// <summary>
	/// Set by Show and cleared by Hide; BackOnClick does nothing while it is null.
	/// </summary>
	private BackOnClickHandler BackOnClickEvent;

	public tk2dTextMesh goldenCount;
	
	public tk2dTextMesh jewelCount;

	public Transform Body;

	public Transform BackBt;

	[HideInInspector]
	public int goldenNum;

	[HideInInspector]
	public int jewelNum;

	private float playTime = 0.5f;
	/// <summary>
	/// 显示界面
	/// </summary>
	/// <param name='backOnClick'>
	/// Back on click.
	/// </param>
	public void Show(BackOnClickHandler backOnClick)
	{
		BackOnClickEvent = backOnClick;

        // Only an inactive panel is moved to the origin, so showing a panel that is already open
        // keeps its position.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            transform.localPosition = Vector3.zero;
        }

		// Start positions are reset on every call, so the slide-in always begins from the same
		// offset, e.g. the back button moves from x -350 to -180.
		Body.localPosition = new Vector3(0,120,0);
		BackBt.localPosition = new Vector3(-350,275,0);

        // High quality uses a 0.5 s elastic ease; otherwise a 0.3 s tween runs with no ease set.
        if (QualitySetting.IsHighQuality)
        {
		    playTime = 0.5f;
		    HOTween.To(Body,playTime,
		      new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutElastic)
		    );
		    HOTween.To(BackBt,playTime,
		      new TweenParms().Prop("localPosition", new Vector3(-180,275,0)).Ease(EaseType.EaseOutElastic)
		    );
        }
        else
        {
		    playTime = 0.3f;
		    HOTween.To(Body,playTime,
		      new TweenParms().Prop("localPosition", Vector3.zero)
		    );
		    HOTween.To(BackBt,playTime,
		      new TweenParms().Prop("localPosition", new Vector3(-180,275,0))
		    );

        }
	}

	/// <summary>
	/// 隐藏该界面
	/// </summary>
	public void Hide()
	{
		// The handler is dropped even when the panel is already hidden.
		BackOnClickEvent = null;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

		gameObject.SetActive(false);

	}
	/// <summary>
	/// 在Boss界面点击会调用
	/// </summary>
	private void BackOnClick()
	{
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

		if (BackOnClickEvent != null) 
		{
			BackOnClickEvent();	
		}
	}

	private void AddGoldenOnClick()
	{
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

        // GetGiftPayType decides whether the plus buttons open the gift box for that currency or
        // the shop box.
        if (PlayerData.Instance.GetGiftPayType())
        {
            GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
        }
        else
        {
			UIController.Instance.Show(UIBoxType.ShopBox);
        }
	}

	private void AddJewelOnClick()
	{
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        if (PlayerData.Instance.GetGiftPayType())
        {
            GiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
        }
        else
        {
			UIController.Instance.Show(UIBoxType.ShopBox);
        }
	}

	void OnEnable()
	{
		goldenCount.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin).ToString();
		jewelCount.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString();

		// Subscribed here and removed in OnDisable, so each enable adds one handler and each
		// disable removes it.
		PlayerData.Instance.CoinChangeEvent += ChangeGolden;
		PlayerData.Instance.JewelChangeEvent += ChangeJewel;
	}

	void OnDisable()
	{
		PlayerData.Instance.CoinChangeEvent -= ChangeGolden;
		PlayerData.Instance.JewelChangeEvent -= ChangeJewel;
	}

	private void ChangeGolden(int golden)
	{
		// The tween starts from the number currently on screen, parsed back from the text, and
		// stops early when that already matches. Otherwise the field runs to the new value over 1
		// s, and each update rewrites the text.
		goldenNum = int.Parse(goldenCount.text);
		if(goldenNum == golden)
		{
			return;
		}
		HOTween.To(this,1,
		              new TweenParms().Prop("goldenNum",golden).OnUpdate(ChangeGoldenAnim)
		              );

	}

	private void ChangeGoldenAnim()
	{
		goldenCount.text = goldenNum.ToString();
	}

	private void ChangeJewel(int jewel)
	{
		jewelNum = int.Parse(jewelCount.text);
		if(jewelNum == jewel)
		{
			return;
		}
		HOTween.To(this,1,
		              new TweenParms().Prop("jewelNum",jewel).OnUpdate(ChangeJewelAnim)
		              );

	}

	private void ChangeJewelAnim()
	{
		jewelCount.text = jewelNum.ToString();
	}
}
