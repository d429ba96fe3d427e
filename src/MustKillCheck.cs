/*
 * While the player's must-kill skill is running, applies its current effect to each trigger
 * collider tagged Item.
 */
using UnityEngine;

public class MustKillCheck : MonoBehaviour {
	
	void OnTriggerEnter(Collider col)
	{
		//只有触发必杀技功能后才开启碰撞检测
		if(!PlayerController.Instance.IsMustKillong)
		return;
		if(col.CompareTag("Item"))
		{
			ItemBase item = col.GetComponent<ItemBase>();
			item.MustKillEffect(PlayerController.Instance.curMustkill);
		}		
	}
}
