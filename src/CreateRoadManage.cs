using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Lays the road pieces under the item groups, end to end ahead of the runner, and returns the
/// pieces the runner has left behind to the pool.
/// </summary>
public class CreateRoadManage : MonoBehaviour
{
    public static CreateRoadManage Instance;

    /// <summary>
    /// The length of one road piece; item groups are whole pieces long.
    /// </summary>
    public const float EachRoadLength = 30f;

    /// <summary>
    /// The building groups StraightRoad chose last and now.
    /// </summary>
    [HideInInspector]
    public int preIndex;
    [HideInInspector]
    public int randomIndex;

    /// <summary>
    /// Where the next piece goes; the first item group starts here too.
    /// </summary>
    public Vector3 nextRoadPos = new Vector3(0, 0, EachRoadLength);

    private SpawnPool roadPool;
    private List<RoadBase> roadList = new List<RoadBase>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Lays as many pieces as cover the length and returns how many.
    /// </summary>
    public int CreateRoad(RoadType roadType, float length)
    {
        if (roadPool == null)
        {
            roadPool = PoolManager.Pools["RoadPool"];
        }
        int roadNum = Mathf.CeilToInt(length / EachRoadLength);
        for (int i = 0; i < roadNum; i++)
        {
            Transform roadTran = roadPool.Spawn("StraightRoad", transform);
            roadTran.localPosition = nextRoadPos;
            RoadBase road = roadTran.GetComponent<RoadBase>();
            road.Init(roadType);
            roadList.Add(road);
            nextRoadPos += new Vector3(0, 0, EachRoadLength);
        }
        return roadNum;
    }

    /// <summary>
    /// A piece goes once the runner is a whole piece past its end, out of the camera's view.
    /// </summary>
    void Update()
    {
        while (roadList.Count > 0 && roadList[0].transform.position.z + EachRoadLength * 2 < PlayerController.Instance.transform.position.z)
        {
            roadList[0].Reset();
            roadPool.Despawn(roadList[0].transform);
            roadList.RemoveAt(0);
        }
    }
}
