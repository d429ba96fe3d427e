/*
 * Drives the model-selection screen. Init reads the player's owned model states and the model
 * table, spawns one pooled model per model number under modelListContainer, and keeps only the
 * model at modelIndex active. Each model is keyed by a state id whose hundreds part is the model
 * number, and an unowned model is stored as that number times 100. The left and right buttons and
 * horizontal swipes cycle modelIndex with wraparound, refreshing modelInfo, the page dots and an
 * Invoke-driven opening/standing animation loop. The panel switches between a select layout and an
 * upgrade layout through HOTween position tweens, and isUpgradeMode blocks navigation and start
 * while upgrading.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;
using Holoville.HOTween;

public class ModelBox : UIBoxBase
{
	/// <summary>
	/// Set in Init; BuyAoteJiaZhuCallBack reaches the jiazhu button through it.
	/// </summary>
	public static ModelBox Instance;
	
	public Transform modelListContainer;
	public Transform modelGuangQuan;
	public ModelInfo modelInfo;
	
	public PagePoint pagePoint;
	
	public GameObject ParticleSystemGO;
	public ParticleSystem ChangeModelPS;
	
	/// <summary>
	/// Spawned models and their animators, indexed like modelAllStateIds, so slot i holds model
	/// number i + 1.
	/// </summary>
	private Transform[] modelObjs;
	private AnimationManager[] modelAnims;
	
	// property value
	private int[] playerModelStateIds;
	/// <summary>
	/// One state id per model, in model-number order: slot i is model i + 1 and holds the player's
	/// stored id when the player owns it, otherwise (i + 1) * 100. Example: if the player owns only
	/// 204, a three-model table gives {100, 204, 300}.
	/// </summary>
	private int[] modelAllStateIds;
	/// <summary>
	/// Zero-based slot of the model on screen; it stays 0 until InitAnim or a navigation step moves
	/// it, and it is kept across Show calls.
	/// </summary>
	private int modelIndex;
	private int modelCount;
	
	private int CurPlayerLevel;
	public GameObject selectPart;
	public GameObject upgradePart;
	
	/// <summary>
	/// Shared tween length that ShowNormalInfo, HideNormalInfo and both mode switches overwrite;
	/// ChangeToUpgradePart reads whatever value the last of them left as its HideSelectPart delay.
	/// </summary>
	private float playTime = 0.5f;
	
	public Transform modelInfoTran;
	public Transform conversionCenter;
	public Transform selectBottomPart;
	public Transform aoteJiazhu;
	public Transform newplayerGift;
	public Transform pageChangeLeft;
	public Transform pageChangeRight;
	public Transform aotemanZaohuan;
	public Transform updatePartUpdate;
	public Transform updatePartFullLevel;
	public Transform updatePartAttribute;
	public Transform updatePartManji;
	
	public tk2dSprite newplayerGiftText;
	private bool isUpgradeMode;
	/// <summary>
	/// One-based numbers of the models the player does not own, rebuilt on each InitAnim.
	/// </summary>
	private List<int> DisableModelList;
	/// <summary>
	/// Pause before the next opening animation; PlayAnim rerolls it in the 5 to 10 second range on
	/// every cycle.
	/// </summary>
	private float randomDeltaTime = 6f;
	
	/// <summary>
	/// Must run before Show, because it builds the state array, spawns the models and picks the
	/// first shown one, and Show and the click handlers all index into these.
	/// </summary>
	public override void Init ()
	{
		Instance = this;
		isUpgradeMode = false;
		
		aotemanZaohuan.GetComponent<AotemanZaohuan>().Init();
		
		if(null == DisableModelList)
		{
			DisableModelList = new List<int>();
		}
		DisableModelList.Clear();
		
		playerModelStateIds = PlayerData.Instance.GetModelState();
		
		int rows = ModelData.Instance.GetDataRow();
		// Integer division, so 17 rows give 3 models and the leftover rows are ignored.
		modelCount = rows / 5;
		
		modelAllStateIds = new int[modelCount];
		// The jiazhu button stays visible while the table has more models than the player has
		// state entries; only the two counts are compared.
		if(modelAllStateIds.Length > playerModelStateIds.Length)
		{
			this.aoteJiazhu.gameObject.SetActive(true);
		}
		else
		{
			this.aoteJiazhu.gameObject.SetActive(false);
		}
		
		// Once the new-player gift has been taken, the button is hidden whichever online-gift
		// state is stored.
		if(!PlayerData.Instance.GetNewPlayerGiftState())
		{
			this.newplayerGift.gameObject.SetActive(true);
			newplayerGiftText.SetSprite("word_newplayer_text");
		}
		else
		{
			if(PlayerData.Instance.GetShowOnlineGiftState())
			{
				this.newplayerGift.gameObject.SetActive(false);
			}
			else
			{
				this.newplayerGift.gameObject.SetActive(false);
			}
		}
		
		bool owned = false;
		int modelId = 1;
		int index = 0;
		// Walks model numbers 1 to modelCount, so index always equals modelId - 1. A stored id
		// whose hundreds part is above modelCount is never copied, and the first stored id that
		// matches a model wins.
		for(; modelId <= modelCount; modelId++)
		{
			owned = false;
			for(int j = 0; j < playerModelStateIds.Length; j++)
			{
				if(playerModelStateIds[j] / 100 == modelId)
				{
					modelAllStateIds[index] = playerModelStateIds[j];
					index++;
					owned = true;
					break;
				}
			}
			
			if(!owned)
			{
				modelAllStateIds[index] = modelId * 100;
				index++;
			}
		}
		
		modelObjs = new Transform[modelCount];
		modelAnims = new AnimationManager[modelCount];
		
		int prefabModelId = 0;
		
		SpawnPool pool = PoolManager.Pools["ModelPool"];
		for(int i = 0; i < modelCount; i++)
		{
			// An id ending in 0, such as an unowned 300, uses the next id (301) to look up the
			// prefab, so every slot spawns a model; an id like 304 is used as is.
			if(modelAllStateIds[i] % 10 != 0)
			{
				prefabModelId = modelAllStateIds[i];
			}
			else
			{
				prefabModelId = modelAllStateIds[i] + 1;
			}
			
			Transform model = pool.Spawn(ModelData.Instance.GetPrefabName(prefabModelId));

			model.parent = modelListContainer;
			model.localPosition = Vector3.zero;
			// Each model is turned 180 degrees about Y, placed at the container origin and hidden
			// until InitAnim activates one.
			model.localRotation = Quaternion.Euler(0,180,0);
			model.localScale = Vector3.one;
			model.gameObject.SetActive(false);
			
			modelAnims[i] = model.GetComponent<AnimationManager>();
			// Each AnimationManager is initialised once here; later code only switches its
			// animationState.
			modelAnims[i].Init();
			modelObjs[i] = model;
		}
		
		// Runs after spawning because it activates entries of modelObjs and reads
		// modelAllStateIds.
		InitAnim();
		
		// Receives the index InitAnim chose, so the page dots start on the shown model.
		pagePoint.Init(modelCount, modelIndex, true);
		// Nudges the stored percentage of every model, passing 1-based model numbers.
		for(int i = 1; i <= modelCount; i++)
		{
			SetManJiPersentByRange(i);
		}
	}
	
	/// <summary>
	/// Random walk on a model's stored percentage. On an even roll of Random.Range(1,100) the value
	/// rises by 0 to 3 and is reset to 46 if it passes 50; on an odd roll it falls by 0 or 1 and is
	/// reset to 34 if it drops below 30. Example: 49 + 3 = 52 becomes 46, and 30 - 1 = 29 becomes
	/// 34.
	/// </summary>
	private void SetManJiPersentByRange(int id)
	{
		int randomNumberUp = UnityEngine.Random.Range(0,4);
		int randomNumberDown = UnityEngine.Random.Range(0,2);
		
		int randomNumber = UnityEngine.Random.Range(1,100) % 2;
		if(0 == randomNumber)
		{
			int currentPercent = PlayerData.Instance.GetManJiPercent(id);
			currentPercent = currentPercent + randomNumberUp;
			if(currentPercent > 50)
			{
				currentPercent = 46;
			}
			PlayerData.Instance.SetManJiPercent(id,currentPercent);
		}
		else
		{
			int currentPercent = PlayerData.Instance.GetManJiPercent(id);
			currentPercent = currentPercent - randomNumberDown;
			if(currentPercent < 30)
			{
				currentPercent = 34;
			}
			PlayerData.Instance.SetManJiPercent(id,currentPercent);
		}
	}
	
	/// <summary>
	/// Picks which model to show and activates only that one.
	/// </summary>
	private void InitAnim()
	{
		CurPlayerLevel = PlayerData.Instance.GetCurrentChallengeLevel();
		// The level is capped at 30, and below only whether it exceeds 6 is read.
		if(CurPlayerLevel > 30)
		{
			CurPlayerLevel = 30;
		}
		
		this.DisableModelList.Clear();
		for(int i = 0; i < modelCount; i++)
		{
			// A state with zero in its last two digits marks an unowned model.
			if(modelAllStateIds[i] % 100 == 0)
			{
				DisableModelList.Add(i + 1);
			}
			
		}
		
		// Above level 6, with any model unowned, the screen opens on a random unowned model:
		// Random.Range(1,1000) gives 1 to 999, taken modulo the list size. Example: list {2, 5}
		// with a roll of 7 gives 7 % 2 = 1, so model 5 and modelIndex 4. Otherwise modelIndex
		// keeps its previous value.
		if(CurPlayerLevel > 6 && DisableModelList.Count > 0)
		{
			modelIndex = DisableModelList[UnityEngine.Random.Range(1,1000) % DisableModelList.Count] - 1;
		}
		
		for(int i = 0; i < modelCount; i++)
		{
			if(i == modelIndex)
			{
				modelObjs[i].gameObject.SetActive(true);
			}
			else
			{
				modelObjs[i].gameObject.SetActive(false);
			}
		}
		
		modelInfo.Init(modelAllStateIds[modelIndex]);
	}
	
	/// <summary>
	/// Puts every model into its standing state before a switch, so no animator is left
	/// mid-opening.
	/// </summary>
	private void ResetAllPlayerAnim()
	{
		for(int i = 0; i < modelCount; i++)
		{
			modelAnims[i].animationState = modelAnims[i].StandUp;
		}
	}
	
	/// <summary>
	/// One half of a self-rescheduling loop with PlayAnim: it plays the opening, then returns to
	/// standing after the model's opening time. Cancelling both pending invokes first keeps only
	/// one loop alive when several callers schedule PlayModelAnim close together.
	/// </summary>
	private void PlayModelAnim()
	{
		modelAnims[modelIndex].animationState = modelAnims[modelIndex].Opening;
		CancelInvoke("PlayModelAnim");
		CancelInvoke("PlayAnim");
		// When IDTool.GetLevel reports 0, the next id is used to look up the opening time, the
		// same +1 rule used for prefabs and audio.
		float playModelAnimDeltaTime = ModelData.Instance.GetKaiChangTime(IDTool.GetLevel(modelAllStateIds[modelIndex]) == 0 ? modelAllStateIds[modelIndex] + 1: modelAllStateIds[modelIndex]);
		Invoke("PlayAnim", playModelAnimDeltaTime);
	}
	
	/// <summary>
	/// Standing half of the loop; it waits a fresh random 5 to 10 seconds before the next opening.
	/// </summary>
	private void PlayAnim()
	{
		randomDeltaTime = UnityEngine.Random.Range(5f, 10f);
		modelAnims[modelIndex].animationState = modelAnims[modelIndex].StandUp;
		CancelInvoke("PlayAnim");
		CancelInvoke("PlayModelAnim");
		Invoke("PlayModelAnim", randomDeltaTime);
	}
	
	/// <summary>
	/// Snaps the side buttons and bottom panels off screen, then tweens them in: elastic over 0.5 s
	/// on high quality, plain over 0.3 s otherwise. The start positions match HideNormalInfo's end
	/// positions.
	/// </summary>
	private void ShowNormalInfo()
	{	
		conversionCenter.localPosition = new Vector3(400f,263f,0);
		pageChangeRight.localPosition = new Vector3(400f,45f,0);
		newplayerGift.localPosition = new Vector3(400f,-100f,0);
		
		pageChangeLeft.localPosition = new Vector3(-400f,45f,0);
		aoteJiazhu.localPosition = new Vector3(-400f,-100f,0);
		
		modelInfoTran.localPosition = new Vector3(0,-800f,0);
		selectBottomPart.localPosition = new Vector3(0,-800f,0);
		
		if(QualitySetting.IsHighQuality)
		{
			playTime = 0.5f;
			HOTween.To(conversionCenter,playTime,new TweenParms().Prop("localPosition",new Vector3(170,263f,0)).Ease(EaseType.EaseOutElastic,0.01f));
			HOTween.To(pageChangeRight,playTime,new TweenParms().Prop("localPosition",new Vector3(200f,45f,0)).Ease(EaseType.EaseOutElastic,0.01f));
			HOTween.To(newplayerGift,playTime,new TweenParms().Prop("localPosition",new Vector3(170,-100f,0)).Ease(EaseType.EaseOutElastic,0.01f));
			
			HOTween.To(pageChangeLeft,playTime,new TweenParms().Prop("localPosition",new Vector3(-200f,45f,0)).Ease(EaseType.EaseOutElastic,0.01f));
			HOTween.To(aoteJiazhu,playTime,new TweenParms().Prop("localPosition",new Vector3(-170,-100f,0)).Ease(EaseType.EaseOutElastic,0.01f));
			
			HOTween.To(modelInfoTran,playTime,new TweenParms().Prop("localPosition",new Vector3(0f,-255f,0)).Ease(EaseType.EaseOutElastic,0.01f));
			
			HOTween.To(selectBottomPart,playTime,new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.EaseOutElastic,0.001f));
		}
		else
		{
			playTime = 0.3f;
			HOTween.To(conversionCenter,playTime,new TweenParms().Prop("localPosition",new Vector3(170,263f,0)));
			HOTween.To(pageChangeRight,playTime,new TweenParms().Prop("localPosition",new Vector3(200f,45f,0)));
			HOTween.To(newplayerGift,playTime,new TweenParms().Prop("localPosition",new Vector3(170,-100f,0)));
			
			HOTween.To(pageChangeLeft,playTime,new TweenParms().Prop("localPosition",new Vector3(-200f,45f,0)));
			HOTween.To(aoteJiazhu,playTime,new TweenParms().Prop("localPosition",new Vector3(-170,-100f,0)));
			HOTween.To(modelInfoTran,playTime,new TweenParms().Prop("localPosition",new Vector3(0f,-255f,0)));
			
			HOTween.To(selectBottomPart,playTime,new TweenParms().Prop("localPosition",Vector3.zero));
		}
	}
	
	/// <summary>
	/// Tweens the same elements back to ShowNormalInfo's off-screen positions over 0.3 s; the box
	/// itself stays active.
	/// </summary>
	private void HideNormalInfo()
	{
		playTime = 0.3f;
		HOTween.To(conversionCenter,playTime,new TweenParms().Prop("localPosition",new Vector3(400f,263f,0)));
		HOTween.To(pageChangeRight,playTime,new TweenParms().Prop("localPosition",new Vector3(400f,45f,0)));
		HOTween.To(newplayerGift,playTime,new TweenParms().Prop("localPosition",new Vector3(400f,-100f,0)));
			
		HOTween.To(pageChangeLeft,playTime,new TweenParms().Prop("localPosition",new Vector3(-400f,45f,0)));
		HOTween.To(aoteJiazhu,playTime,new TweenParms().Prop("localPosition",new Vector3(-400f,-100f,0)));
		HOTween.To(modelInfoTran,playTime,new TweenParms().Prop("localPosition",new Vector3(0f,-800f,0)));
		
		HOTween.To(selectBottomPart,playTime,new TweenParms().Prop("localPosition",new Vector3(0f,-800f,0)));
	}
	
	/// <summary>
	/// Instant variant used when leaving for another screen: it uses the same off-screen positions,
	/// stops the particles and deactivates the box.
	/// </summary>
	private void HideNormalInfoNow()
	{
		conversionCenter.localPosition = new Vector3(400f,263f,0);
		pageChangeRight.localPosition = new Vector3(400f,45f,0);
		newplayerGift.localPosition = new Vector3(400f,-100f,0);
		pageChangeLeft.localPosition = new Vector3(-400f,45f,0);
		aoteJiazhu.localPosition = new Vector3(-400f,-100f,0);
		modelInfoTran.localPosition = new Vector3(0,-800f,0);
		selectBottomPart.localPosition = new Vector3(0,-800f,0);
		
		HideChangeModelPS();
		
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Rerunning InitAnim here can switch the shown model to a new random unowned one each time the
	/// box opens.
	/// </summary>
	public override void Show ()
	{
		this.gameObject.SetActive(true);
		
		modelListContainer.gameObject.SetActive(true);
		
		selectPart.SetActive(true);
		
		InitAnim();
		
		pagePoint.Init(modelCount, modelIndex, false);
		
		// Player state is read again because purchases may have changed ownership since Init;
		// modelAllStateIds itself is not rebuilt here.
		playerModelStateIds = PlayerData.Instance.GetModelState();
		if(modelAllStateIds.Length > playerModelStateIds.Length)
		{
			this.aoteJiazhu.gameObject.SetActive(true);
		}
		else
		{
			this.aoteJiazhu.gameObject.SetActive(false);
		}
		
		this.ShowNormalInfo();
		
		ShowChangeModelPS();
		
		modelObjs[modelIndex].localPosition = Vector3.zero;
		// Drops the model from 100 units above to its rest position, and the opening animation is
		// scheduled for when the 0.3 s drop ends.
		HOTween.From(modelObjs[modelIndex],0.3f,new TweenParms().Prop("localPosition",new Vector3(0,100f,0)));
		Invoke("PlayModelAnim", 0.3f);
		
		int modelId = modelAllStateIds[modelIndex];
		if(modelId % 10 == 0)
		{
			modelId += 1;
		}
		
		// After a jiazhu purchase this flag skips the model voice; the left and right handlers
		// clear it.
		if(AoteJiaZhuBoxControl.Instance.isAoteJiaZhu)
		{
			return;
		}
		
		AudioManger.Instance.StopSound(AudioManger.SoundName.StartGame);
		AudioManger.Instance.PlaySoundByName(ModelData.Instance.GetAudioName(modelId));
	}

	public override void Hide ()
	{
		this.HideNormalInfo();
		modelListContainer.gameObject.SetActive(false);	
		
		UIController.Instance.Hide(UIBoxType.ModelBox);
	}
	
	public void HideNow()
	{
		this.HideNormalInfoNow();
		modelListContainer.gameObject.SetActive(false);	
		
		UIController.Instance.Hide(UIBoxType.ModelBox);
	}
	
	public override void BackOnClick ()
	{
		// Clicks are ignored while the info panel is still tweening, so a back press cannot
		// interrupt a half-finished transition.
		if(HOTween.IsTweening(modelInfoTran))
		{
			return;
		}
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		// In upgrade mode, back returns to the select layout; otherwise it leaves for the main
		// interface.
		if(isUpgradeMode)
		{
			ChangeToInfoPart();
		}
		else
		{
			UIController.Instance.Show(UIBoxType.MainInterface);
			this.HideNow();
			UIController.Instance.curBoxType = UIBoxType.MainInterface;
		}
	}
	
	private void ShowChangeModelPS()
	{
		// On low quality, the particle effect and its sound are skipped entirely.
		if(!QualitySetting.IsHighQuality)
		{
			ChangeModelPS.gameObject.SetActive(false);
			return;
		}
		ChangeModelPS.gameObject.SetActive(true);
		ChangeModelPS.Play();
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ShowUp);
	}
	
	private void HideChangeModelPS()
	{
		ChangeModelPS.Stop();
		ChangeModelPS.gameObject.SetActive(false);
	}
	
	private void LeftBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		// The jiazhu flag is cleared even when the click is then ignored in upgrade mode.
		AoteJiaZhuBoxControl.Instance.isAoteJiaZhu = false;
		
		if(isUpgradeMode)
		{
			return;
		}
		
		modelIndex--;
		
		// Wraps from the first model to the last.
		if(modelIndex < 0)
		{
			modelIndex = modelCount - 1;
		}
		
		for(int i = 0; i < modelCount; i++)
		{
			if(i == modelIndex)
			{
				modelObjs[i].gameObject.SetActive(true);
			}
			else
			{
				modelObjs[i].gameObject.SetActive(false);
			}
		}
		
		modelInfo.Init(modelAllStateIds[modelIndex]);
		
		ShowChangeModelPS();
		
		modelObjs[modelIndex].localPosition = Vector3.zero;
		HOTween.From(modelObjs[modelIndex],0.3f,new TweenParms().Prop("localPosition",new Vector3(0,100f,0)));
		
		// Every animator is set back to standing before the loop restarts 0.3 s later, after the
		// drop tween.
		this.ResetAllPlayerAnim();
		Invoke("PlayModelAnim", 0.3f);
		
		pagePoint.PrePage();
	}
	
	private void RightBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		AoteJiaZhuBoxControl.Instance.isAoteJiaZhu = false;
		
		if(isUpgradeMode)
		{
			return;
		}
		
		modelIndex++;
		
		// Wraps from the last model back to the first.
		if(modelIndex >= modelCount)
		{
			modelIndex = 0;
		}
		
		for(int i = 0; i < modelCount; i++)
		{
			if(i == modelIndex)
			{
				modelObjs[i].gameObject.SetActive(true);
			}
			else
			{
				modelObjs[i].gameObject.SetActive(false);
			}
		}
		
		modelInfo.Init(modelAllStateIds[modelIndex]);
		
		ShowChangeModelPS();
		
		modelObjs[modelIndex].localPosition = Vector3.zero;
		HOTween.From(modelObjs[modelIndex],0.3f,new TweenParms().Prop("localPosition",new Vector3(0,100f,0)));
		
		this.ResetAllPlayerAnim();
		Invoke("PlayModelAnim", 0.3f);
		
		pagePoint.NextPage();
	}
	
	private Vector3 downPos;
	private Vector3 upPos;
	
	private void SlideOnDown()
	{
		if(isUpgradeMode)
		{
			return;
		}
		downPos = Input.mousePosition;		
	}
	
	/// <summary>
	/// A release more than 30 pixels to the right of the press pages back, and more than 30 pixels
	/// to the left pages forward; smaller drags do nothing. Example: a press at x 200 and a release
	/// at 260 give +60, which calls LeftBtnOnClick.
	/// </summary>
	private void SlideOnUp()
	{
		if(isUpgradeMode)
		{
			return;
		}
		upPos = Input.mousePosition;
		if(upPos.x - downPos.x > 30f)
		{
			this.LeftBtnOnClick();
		}
		
		if(upPos.x - downPos.x < -30f)
		{
			this.RightBtnOnClick();
		}
	}
	
	private void StartGameOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		
		if(isUpgradeMode)
		{
			return;
		}
		// Only an owned model, with nonzero last two digits, is stored as the selection. An
		// unowned model opens the AotemanZaohuan offer unless GetGiftPayType is true, and the
		// start stops there.
		if(modelAllStateIds[modelIndex] % 100 != 0)
		{
			PlayerData.Instance.SetSelectedModel(modelAllStateIds[modelIndex]);
			
		}
		else
		{
			if(!PlayerData.Instance.GetGiftPayType())
			{
				AotemanZaohuan.Instance.Show(modelAllStateIds[modelIndex]);
			}
			return;
		}
		
		this.HideChangeModelPS();
		
		// The XunBao mode goes to the duplicate box and hides this one with tweens, WuJin loads
		// the play scene directly, and any other mode leaves the screen in place with only the
		// particles stopped.
		if(PlayerData.Instance.GetGameMode().CompareTo("XunBao") == 0)
		{
			UIController.Instance.Show(UIBoxType.DuplicateBox);
			this.Hide();
		}
		else if(PlayerData.Instance.GetGameMode().CompareTo("WuJin") == 0)
		{
			LoadingPage.Instance.LoadScene("PlayGameScene");
		}
		
	}
	
	private void ShowAccessGiftBagBox()
	{
		UIController.Instance.Show(UIBoxType.AccessGiftBagBox);
	}
	
	private void ConversionCenterOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CoinCollision);
		UIController.Instance.Show(UIBoxType.ConversionCenterBox);
		ConversionCenterControl.Instance.BackCenter = false;
	}
	
	private void ShowAoteJiazhuBox()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		UIController.Instance.Show(UIBoxType.AoteJiazhuBox);
	}
	
	private void ShowNewPlayerGiftBox()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		GiftBox.Instance.Show(PlayerData.ItemType.Coin, true);
	}
	
	/// <summary>
	/// Enters upgrade mode. selectPart stays up until HideSelectPart runs after playTime, while the
	/// normal panels tween out and the four upgrade panels are snapped to their start positions and
	/// tweened in. The model container and its ring slide down over 0.5 s.
	/// </summary>
	public void ChangeToUpgradePart()
	{
		
		isUpgradeMode = true;
		
		selectPart.SetActive(true);
		
		upgradePart.transform.localPosition = Vector3.zero;
		upgradePart.SetActive(true);
		Invoke("HideSelectPart", playTime);
		
		this.HideNormalInfo();
		updatePartUpdate.localPosition = new Vector3(-400,105,0);
		updatePartFullLevel.localPosition = new Vector3(400,105,0);
		updatePartAttribute.localPosition = new Vector3(0,-400,0);
		updatePartManji.localPosition = new Vector3(0,-520,0);
		if(QualitySetting.IsHighQuality)
		{
			playTime = 0.5f;
			HOTween.To(updatePartUpdate,playTime,new TweenParms().Prop("localPosition",new Vector3(-115,-105,0)).Ease(EaseType.EaseOutElastic,0.01f));
			HOTween.To(updatePartFullLevel,playTime,new TweenParms().Prop("localPosition",new Vector3(115,-105,0)).Ease(EaseType.EaseOutElastic,0.01f));
			HOTween.To(updatePartAttribute,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-277,0)).Ease(EaseType.EaseOutElastic,0.01f));
			HOTween.To(updatePartManji,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-115,0)).Ease(EaseType.EaseOutElastic,0.01f));
		}
		else
		{
			playTime = 0.3f;
			HOTween.To(updatePartUpdate,playTime,new TweenParms().Prop("localPosition",new Vector3(-115,-105,0)));
			HOTween.To(updatePartFullLevel,playTime,new TweenParms().Prop("localPosition",new Vector3(115,-105,0)));
			HOTween.To(updatePartAttribute,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-277,0)));
			HOTween.To(updatePartManji,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-115,0)));
		}
		
		playTime = 0.5f;
		HOTween.To(modelListContainer,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-0.365f,0)));
		
		HOTween.To(modelGuangQuan,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-140,0)));
	}
	
	/// <summary>
	/// Delayed end of the switch to upgrade mode. It stops the current model's voice, using the
	/// same +1 rule for ids ending in 0, and plays the UI sound.
	/// </summary>
	private void HideSelectPart()
	{
		int modelId = modelAllStateIds[modelIndex];
		if(modelId % 10 == 0)
		{
			modelId = modelId + 1;
		}
		
		AudioManger.Instance.StopSoundByName(ModelData.Instance.GetAudioName(modelId));
		AudioManger.Instance.PlaySound(AudioManger.SoundName.UpdateUI);
		selectPart.SetActive(false);
	}
	
	/// <summary>
	/// Reverses ChangeToUpgradePart. Ownership is read again to refresh the jiazhu button, and the
	/// model container only moves back after a 0.5 s delay.
	/// </summary>
	public void ChangeToInfoPart()
	{
		isUpgradeMode = false;
		selectPart.SetActive(true);
		
		playerModelStateIds = PlayerData.Instance.GetModelState();
		if(modelAllStateIds.Length > playerModelStateIds.Length)
		{
			this.aoteJiazhu.gameObject.SetActive(true);
		}
		else
		{
			this.aoteJiazhu.gameObject.SetActive(false);
		}
		
		upgradePart.transform.localPosition = Vector3.zero;
		upgradePart.SetActive(false);
		
		this.ShowNormalInfo();
		
		playTime = 0.2f;
		HOTween.To(updatePartUpdate,playTime,new TweenParms().Prop("localPosition",new Vector3(-400,-105,0)));
		HOTween.To(updatePartFullLevel,playTime,new TweenParms().Prop("localPosition",new Vector3(400,-105,0)));
		HOTween.To(updatePartAttribute,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-600,0)));
		HOTween.To(updatePartManji,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-520,0)));
		
		HOTween.To(modelListContainer,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-0.4f,0)).Delay(0.5f));
		
		HOTween.To(modelGuangQuan,playTime,new TweenParms().Prop("localPosition",new Vector3(0,-160,0)));
	}
	
	/// <summary>
	/// Subscribing on enable and removing on disable keeps a single UpgradeModel handler while the
	/// box is active; changes raised while it is inactive never reach it.
	/// </summary>
	private void OnEnable()
	{
		PlayerData.Instance.UpdateModelChangeEvent += UpgradeModel;
	}
	
	private void OnDisable()
	{
		PlayerData.Instance.UpdateModelChangeEvent -= UpgradeModel;
	}
	
	/// <summary>
	/// Replaces the cached state whose hundreds part matches the new id, so 302 overwrites 300 or
	/// 301 in model 3's slot; if no slot matches, nothing changes. The info and upgrade panels are
	/// refreshed only when the changed model is the one on screen.
	/// </summary>
	public void UpgradeModel(int modelId)
	{
		for(int i = 0; i < modelAllStateIds.Length; i++)
		{
			if(modelAllStateIds[i] / 100 == modelId / 100)
			{
				modelAllStateIds[i] = modelId;
				break;
			}
		}
		
		if(modelAllStateIds[modelIndex] / 100 != modelId / 100)
		{
			return;
		}
		
		modelInfo.Init(modelId);
		upgradePart.GetComponent<UpgradePart>().Init(modelId);
	}

	/// <summary>
	/// On "Success", gives the player every model not yet owned at state modelId * 100 + 1, using a
	/// fresh read of ownership and table size, then hides the jiazhu button and sends a purchase
	/// event carrying the current jewel count. It also stops the current voice and sets
	/// isAoteJiaZhu, so the next Show stays silent. Any other result only logs.
	/// </summary>
	private void BuyAoteJiaZhuCallBack(string result)
	{
		int rows = ModelData.Instance.GetDataRow();
		int curmodelCount = rows / 5;
		int[] curPlayerModelStateIds = PlayerData.Instance.GetModelState();
		if(result.CompareTo("Success") == 0)
		{
			AudioManger.Instance.StopSoundByName(ModelData.Instance.GetAudioName(modelInfo.modelShowId));
			AoteJiaZhuBoxControl.Instance.isAoteJiaZhu = true;
			AudioManger.Instance.PlaySound(AudioManger.SoundName.Family);
			bool owned = false;
			for(int modelId = 1; modelId <= curmodelCount; modelId++)
			{
				owned = false;
				for(int j = 0; j < curPlayerModelStateIds.Length; j++)
				{
					if(curPlayerModelStateIds[j] / 100 == modelId)
					{
						owned = true;
					}
				}
				
				if(!owned)
				{
					PlayerData.Instance.UpdateModelState(modelId * 100 + 1);
				}
				Instance.aoteJiazhu.gameObject.SetActive(false);
			}
			CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_AoteJiaZu_package, new string[]{"价格数字键值", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString()});
		}
		else
		{
			Debug.Log("buy aotejiazhu fail");
		}
	}
	
	/// <summary>
	/// On "Success", adds 2000 coins, records the gift as taken and hides its button; the event
	/// carries the current jewel count.
	/// </summary>
	public void BuyNewPlayerGiftCallBack(string result)
	{
		if(result.CompareTo("Success") == 0)
		{
			PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 2000);
			PlayerData.Instance.SetNewPlayerGiftState(true);
			if(PlayerData.Instance.GetShowOnlineGiftState())
			{
				this.newplayerGift.gameObject.SetActive(false);
			}
			else
			{
				this.newplayerGift.gameObject.SetActive(false);
			}
			CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_NewPlayer_package, new string[]{"价格数字键值", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString()});
		}
		else
		{
			Debug.Log("Buy new player gfit fail");
		}
	}
	
	/// <summary>
	/// Same 2000-coin grant for the online gift; it clears the online gift's show flag and hides
	/// the shared gift button.
	/// </summary>
	public void BuyOnlineGiftCallBack(string result)
	{
		if(result.CompareTo("Success") == 0)
		{
			PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 2000);
			PlayerData.Instance.SetShowOnlineGiftState(false);
			this.newplayerGift.gameObject.SetActive(false);
		}
		else
		{
			Debug.Log("Buy new player gfit fail");
		}
	}
}
