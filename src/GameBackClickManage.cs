/*
 * Routes the Android back key to whichever dialog is recorded as shown, and saves player data when
 * the app goes to the background or this component is disabled. Init must run first, because it
 * sets Instance and starts the game with the back key turned off. Dialogs report what is open
 * through SetShowType, and Update hands Escape presses to AndroidBackOnClick only while
 * AndroidBackKeyEnable is true.
 */
using UnityEngine;

public class GameBackClickManage : MonoBehaviour {
	
	[HideInInspector]
	public static GameBackClickManage Instance;
	//是否响应 Android 后退按钮
	public bool AndroidBackKeyEnable;

	public enum ShowType {
		Game,
		GameQuitBox,
		PauseBox,
		RebornBox,
		ScoreBox,
		GamePayBox,
		ModelBox,
		ShopBox,
		ShowAward,
		RecordBox,
		ProtectShieldBox,
		GameGiftBox,
		Null,
	};
	public ShowType CurShowType;
	public ShowType PreType;
	
	public void Init(){
		Instance = this;
		CurShowType = ShowType.Game;
		PreType = ShowType.PauseBox;
		AndroidBackKeyEnable = false;
	}

	/// <summary>
	/// Plays the click sound on every call, including the Null case. Only CurShowType decides the
	/// action.
	/// </summary>
	public void AndroidBackOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

		switch (CurShowType) {
			case ShowType.Game:
				PauseBox.Instance.Show();
				break;
			case ShowType.GameQuitBox:
				PauseBox.Instance.HideQuitGameBox();
				break;
			case ShowType.PauseBox:
				PauseBox.Instance.Hide();
				GameResumeBox.Instance.Show();
				break;
			// Backing out of the reborn box ends the run through GameData.Loss instead of only
			// closing the box.
			case ShowType.RebornBox:
				RebornBox.Instance.Hide();
				GameData.Instance.Loss();
				break;
			case ShowType.ScoreBox:
				ScoreBox.Instance.Hide();
				LoadingPage.Instance.LoadScene("UIScene");
				break;
			case ShowType.GamePayBox:
				GamePayBox.Instance.BackOnClick();
				break;
			case ShowType.ModelBox:
				GameModelBox.Instance.Hide();
				GameMoneyBox.Instance.Hide();
				break;
			case ShowType.ShopBox:
				GameShopBox.Instance.Hide();
				break;
			// isGetAward is set before the award view is hidden, so ScoreBox sees the award as
			// taken.
			case ShowType.ShowAward:
				ScoreBox.Instance.isGetAward = true;
				ShowAward.Instance.Hide();
				break;
			case ShowType.RecordBox:
				GameRecordBox.Instance.Hide();
				ScoreBox.Instance.Show();
				break;
			case ShowType.ProtectShieldBox:
				ProtectShieldBox.Instance.Hide();
				break;
			case ShowType.GameGiftBox:
				GameGiftBox.Instance.BackOnClick();
				break;
			case ShowType.Null:
				break;
				
		}

		switch (PreType) {
			case ShowType.Game:
				break;
			case ShowType.PauseBox:
				break;
			case ShowType.ScoreBox:
				break;
			case ShowType.GamePayBox:
				break;
			case ShowType.ModelBox:
				break;
			case ShowType.ShopBox:
				break;
			case ShowType.ShowAward:
				break;
			case ShowType.RecordBox:
				break;
			case ShowType.Null:
				break;
		}
	}

	/// <summary>
	/// Callers must call this each time a dialog opens or closes, or the back key acts on a stale
	/// box.
	/// </summary>
	public void SetShowType(ShowType curShow, ShowType preShow){
		CurShowType = curShow;
		PreType = preShow;
	}

	void Update()
	{	
		// On Android the hardware back key is reported as Escape.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(!AndroidBackKeyEnable){
				return;
			}
			AndroidBackOnClick();
		}

		if(Input.GetKeyDown(KeyCode.Home)){
		}

	}

	void SaveAllData()
	{
		PlayerData.Instance.SaveData();
	}

	//当应用程序暂停的时候被调用
	void OnApplicationPause( bool pauseStatus )
	{
		//当游戏切到后台时自动保存
		if(pauseStatus)
		{
			// The frame rate target is set back to 60 on resume.
			Application.targetFrameRate = 0;
			SaveAllData();
		}
		else{
			Application.targetFrameRate = 60;
		}
	}

	/// <summary>
	/// Saves again on disable, so data is also written when the object is destroyed or the scene
	/// unloads.
	/// </summary>
	void OnDisable(){
		SaveAllData();
	}
	
}
