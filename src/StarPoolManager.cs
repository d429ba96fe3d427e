/*
 * Holds the "StarPool" pool and, once Show is called, spawns stars in bursts of ten. Each star in
 * a burst appears 0.1 seconds after the last, with a one-second pause between bursts, and this
 * repeats forever. Stars return themselves through Recycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class StarPoolManager : MonoBehaviour {

	public static StarPoolManager Instance;
	private SpawnPool StarObjPool;
	private Transform StarTran;

	private void Start(){
		Instance=this;
		if(StarObjPool==null){
			StarObjPool = PoolManager.Pools["StarPool"];
		}
	}

	public void Show(){
		StartCoroutine("ShowStar");
	}

	IEnumerator ShowStar(){
		while(true){
			for(int i=0;i<10;i++){
				StarTran=StarObjPool.Spawn("StarItem",transform);
				StarTran.GetComponent<StarItem>().Show();
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(1.0f);
		}
	}

	public void Recycle(Transform starTran){
		StarObjPool.Despawn(starTran);
	}
}
