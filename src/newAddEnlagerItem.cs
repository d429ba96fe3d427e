/*
 * Pickup that, for each item type, grants energy when the selected model's kind matches that type,
 * and score otherwise.
 */
using UnityEngine;

public class NewAddEnlagerItem : PropsBase
{
	public override void Init()
	{
		base.Init();
	}
	
	public override void GetItem()
	{
		PlayerController.Instance.PlayGetNewPropParticle();
		// 播放获取道具音效
		AudioManger.Instance.PlaySound(AudioManger.SoundName.GetJifen);
		
		// Each of the four types pairs with one model kind: AoteJieZi with SunWuKong, AoteWangGuan
		// with WuChang, AoteYanJing with NuZhong, and AoteHuiZhang with LuoLiSi.
		if(itemType == ItemType.AoteJieZi)
		{
			// A match adds 10 energy and shows no tip; otherwise 1000 score is added and a
			// floating score of 1000 is shown.
			if(IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == (int)ModleKind.SunWuKong){
				GameData.Instance.CurEnergyNum += 10;
			}else{
				GameData.Instance.ScoreCount += 1000;
				
				//飘字
		    	TipPoolManager.Instance.StringShow(TipType.Score, 1000);
			}
		}
		else if(itemType == ItemType.AoteWangGuan)
		{
			if(IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == (int)ModleKind.WuChang){
				GameData.Instance.CurEnergyNum += 10;
			}else{
				GameData.Instance.ScoreCount += 1000;
						
				//飘字
			    TipPoolManager.Instance.StringShow(TipType.Score, 1000);
			}
		}
		else if(itemType == ItemType.AoteYanJing)
		{
			if(IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == (int)ModleKind.NuZhong){
				GameData.Instance.CurEnergyNum += 10;
			}else{
				GameData.Instance.ScoreCount += 1000;
						
				//飘字
		    	TipPoolManager.Instance.StringShow(TipType.Score, 1000);
			}
		}
		else if(itemType == ItemType.AoteHuiZhang)
		{
			if(IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel()) == (int)ModleKind.LuoLiSi){
				GameData.Instance.CurEnergyNum += 10;
			}else{
				GameData.Instance.ScoreCount += 1000;
						
				//飘字
		    	TipPoolManager.Instance.StringShow(TipType.Score, 1000);
			}
		}
		
		// The object is hidden for every type, even one that matches none of the four branches.
		HideObj();
	}
	
	public override void PlayItemAnimation()
	{
		
	}
	
	public override void Reset()
	{
		base.Reset();
	}
}
