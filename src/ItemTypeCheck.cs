/*
 * Tallies obstacles by type. For each Item-tagged collider entering the trigger whose ItemBase has
 * not hurt the player, it increments the GameData counter for that item type.
 */
using UnityEngine;
using PathologicalGames;

public class ItemTypeCheck : MonoBehaviour
{
    private SpawnPool itemPool;

    private ItemBase item;

    void Start()
    {
        if (itemPool == null)
        {
            itemPool = PoolManager.Pools["ItemPool"];
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            item = col.GetComponent<ItemBase>();
            // Obstacles that already damaged the player through ObstacleBase.GetItem have
            // IsHertPlayer set and are skipped.
            if (!item.IsHertPlayer)
                CalculateItemCount(item.itemType);
        }
    }

    /// <summary>
    /// 计算碰撞各类型物体数量
    /// </summary>
    /// <param name="type"></param>
    void CalculateItemCount(ItemType type)
    {
        // Only these five types are tallied; any other type leaves every counter unchanged. Note
        // that the truck type feeds TuoBusObstacleCount.
        switch (type)
        {
            case ItemType.JumpObstacle:
                GameData.Instance.JumpObstacleCount++;
                break;
            case ItemType.RollObstacle:
                GameData.Instance.RollObstacleCount++;
                break;
            case ItemType.LadderBusObstacle:
                GameData.Instance.BusObstacleCount++;
                break;
            case ItemType.TruckObstacle:
                GameData.Instance.TuoBusObstacleCount++;
                break;
            case ItemType.TollStation:
                GameData.Instance.TollStationCount++;
                break;
        }
    }
}
