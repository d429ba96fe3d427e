using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using PathologicalGames;

/// <summary>
/// A pooled group of items laid along the road, read from ItemGroupData. Its enter collider sits
/// at the start of the group and its leave collider at the end, where ItemGroupCheck meets them.
/// </summary>
public class ItemGroup : MonoBehaviour
{
    [HideInInspector]
    public int itemGroupId;
    [HideInInspector]
    public float itemGroupLength;
    [HideInInspector]
    public RoadType roadType;

    public Transform enterCollider;
    public Transform leaveCollider;

    private SpawnPool itemPool;
    private List<ItemBase> itemList = new List<ItemBase>();

    /// <summary>
    /// Spawns each item of "Name:x:z|..." under the group at its lane x and its z from the start.
    /// </summary>
    public void Init(int id)
    {
        // Pooled groups can come back with children hidden by earlier pickups, so all of them are
        // reactivated first.
        for (int childCount = transform.childCount, j = 0; j < childCount; j++)
        {
            transform.GetChild(j).gameObject.SetActive(true);
        }
        if (itemPool == null)
        {
            itemPool = PoolManager.Pools["ItemPool"];
        }
        itemGroupId = id;
        itemGroupLength = ItemGroupData.Instance.GetItemGroupLength(id);
        roadType = ItemGroupData.Instance.GetRoadType(id);
        enterCollider.localPosition = Vector3.zero;
        leaveCollider.localPosition = new Vector3(0, 0, itemGroupLength);

        foreach (string itemStr in ItemGroupData.Instance.GetItemStr(id).Split('|'))
        {
            string[] itemArr = itemStr.Split(':');
            Transform itemTran = itemPool.Spawn(itemArr[0], transform);
            float x = float.Parse(itemArr[1], CultureInfo.InvariantCulture);
            float z = float.Parse(itemArr[2], CultureInfo.InvariantCulture);
            itemTran.localPosition = new Vector3(x, 0, z);
            ItemBase item = itemTran.GetComponent<ItemBase>();
            item.Init();
            itemList.Add(item);
        }
    }

    /// <summary>
    /// Puts the items back in the pool. Returns the group's length.
    /// </summary>
    public float Reset()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].Reset();
            itemPool.Despawn(itemList[i].transform);
        }
        itemList.Clear();
        return itemGroupLength;
    }
}
