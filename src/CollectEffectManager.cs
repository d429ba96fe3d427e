/*
 * Spawns collect effects from the "ItemPool" spawn pool, starts their animation and counts them in
 * coinList until each effect recycles itself.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class CollectEffectManager : MonoBehaviour {
	
	public static CollectEffectManager Instance;
	
	private SpawnPool itemPool;

	private List<Transform> coinList = new List<Transform>();

	private int maxNum = 7;

	void Start(){
		Instance = this;
		itemPool = PoolManager.Pools["ItemPool"];
		coinList.Clear();
	}

	public void Place(string name, Vector3 pos)
	{
		if(!QualitySetting.IsHighQuality){
			return;
		}

		// The check is greater-than, so a count of 7 still allows a spawn and up to 8 effects can
		// be active at once.
		if(coinList.Count > maxNum){
			return;
		}

		Transform tran = itemPool.Spawn(name);
		tran.GetComponent<CollectEffect>().AnimEffect();
		coinList.Add(tran);
	}
	
	public void Recycle(Transform tran){
		itemPool.Despawn(tran);
		if(coinList.Contains(tran)){
			coinList.Remove(tran);
		}
	}

}
