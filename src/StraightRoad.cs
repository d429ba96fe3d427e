/*
 * Fills a straight road segment with one building group, spawned as a child from the "RoadPool"
 * pool. The group index is taken from the road type and from the previous index shared through
 * CreateRoadManage, so consecutive segments influence each other. Reset despawns what was spawned.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class StraightRoad : RoadBase {

	private int eachRoadBuildingNum = 1;
	private SpawnPool sceneObjPool;
	private string buildingName;
	private Transform buildingTran;
	private string lampName;
	private Transform lampTra;
	private List<Transform> buildList = new List<Transform>();
	private List<Transform> roadLampList = new List<Transform>();

	public override void Init(RoadType roadType)
	{
		this.roadType = roadType;
		if(sceneObjPool == null){
			sceneObjPool = PoolManager.Pools["RoadPool"];
		}
		
		buildList.Clear();
		roadLampList.Clear();
		CreateRandomBuilding();
	}

	public override void Reset(){
		for(int i = 0; i < buildList.Count; i++){
			sceneObjPool.Despawn(buildList[i]);
		}
		buildList.Clear();
		
		for(int i = 0; i < roadLampList.Count; i++){
			sceneObjPool.Despawn(roadLampList[i]);
		}
		roadLampList.Clear();

	}
	
	public void CreateRandomBuilding(){
		
		for(int j = 0; j < eachRoadBuildingNum; j++){
			
			// If the previous segment used group 1 or 2, a plain straight group (28 to 36) is
			// picked whatever the road type, so groups 1 and 2 never follow either of themselves
			// or each other.
			if(!IsNormalIndex(CreateRoadManage.Instance.preIndex)){
				CreateRoadManage.Instance.randomIndex = GetStraightIndex();
			}
			else{
				// Types without a case, such as Both, leave randomIndex unchanged, so the previous
				// group is repeated.
				switch(roadType){
				case RoadType.HighBuilding:
					CreateRoadManage.Instance.randomIndex = GetStraightHigeIndex();
					break;
				case RoadType.LowBuilding:
					CreateRoadManage.Instance.randomIndex = GetStraightLowIndex();
					break;
				case RoadType.Straight:
					CreateRoadManage.Instance.randomIndex = GetStraightIndex();
					break;
				case RoadType.Tunnel:
					CreateRoadManage.Instance.randomIndex = 2;
					break;
				case RoadType.Bridge:
					CreateRoadManage.Instance.randomIndex = 1;
					break;
				}
			}


			CreateRoadManage.Instance.preIndex = CreateRoadManage.Instance.randomIndex;

			// For example, index 31 spawns "BuildingGroup_31".
			buildingName = "BuildingGroup_" + CreateRoadManage.Instance.randomIndex;
			
			buildingTran = sceneObjPool.Spawn(buildingName,transform);
			buildingTran.localPosition = Vector3.zero;
			buildList.Add(buildingTran);
			
		}
		
	}
	
	/// <summary>
	/// Integer Random.Range excludes its maximum, so the results are 28 to 36 here, 30 to 32 for
	/// high buildings and 33 to 36 for low walls.
	/// </summary>
	private int GetStraightIndex(){
		return Random.Range(28,37);
	}


	//高楼
	private int GetStraightHigeIndex(){
		return Random.Range(30,33);
	}

	//矮墙
	private int GetStraightLowIndex(){
		return Random.Range(33,37);
	}

	private bool IsNormalIndex(int index){
		return index != 1 && index != 2;
	}

	private int GetRandomNormalIndex(){
		return Random.Range(3,6);
	}
	
}
