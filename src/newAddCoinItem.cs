/*
 * Coin pickup whose reward depends on its item type: it plays a particle and a sound, hides
 * itself, adds the reward to the collected coins and shows a floating golden number.
 */
using UnityEngine;

public class NewAddCoinItem : PropsBase
{
	private float num = 0;//奖励的水晶数目
	public Animation anim;
	
	public override void Init()
	{
		base.Init();
	}
	
	public override void GetItem()
	{
		PlayerController.Instance.PlayGetNewPropParticle();
		
		if(itemType == ItemType.HongBao)
		{
			// HongBao gives 5 per coin multiple and YuanBao gives 50, so a multiple of 2 yields 10
			// or 100.
			num = GameData.Instance.CoinMultiple * 5f;
			// 播放获取道具音效
			AudioManger.Instance.PlaySound(AudioManger.SoundName.GetPacket);
		}
		else if(itemType == ItemType.YuanBao)
		{
			num = GameData.Instance.CoinMultiple * 50f;
			// 播放获取道具音效
			AudioManger.Instance.PlaySound(AudioManger.SoundName.GetSycee);
		}
		
		HideObj();
		
		GameData.Instance.CollectCoin += num;
		//飘字
		TipPoolManager.Instance.StringShow(TipType.Golden, (int)num);
	}
	
	public override void PlayItemAnimation()
	{
		if(anim != null){
			anim.Play ();
		}
	}
	
	public override void Reset()
	{
		base.Reset();
		if(anim != null){
			anim.Stop ();
		}
	}
}
