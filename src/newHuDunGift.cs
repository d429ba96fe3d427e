/*
 * Gift pickup that hides itself at init when the per-level gift state is 1; collecting it plays a
 * sound, flags that a gift appeared, shows the shield box and hides, and reset runs only while the
 * object is active.
 */
using UnityEngine;

public class NewHuDunGift : PropsBase
{
	public override void Init()
	{
		base.Init();
		// 读取增送的游戏内专属次数
		if(PlayerData.Instance.GetEveryLevelLiBaoSate() == 1)
		{
			HideObj();
		}
	}
	
	public override void GetItem()
	{
		// 播放获取道具音效
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Blink);
		
		GameData.Instance.IsAppearLiBao = true;
		ProtectShieldBox.Instance.Show();
		
		HideObj();
	}
	
	public override void PlayItemAnimation()
	{
		
	}
	
	public override void Reset()
	{
		if(gameObject.activeSelf){
			base.Reset();
		}
	}
}
