/*
 * When an Item-tagged collider enters the trigger, reads its ItemBase and compares the item type
 * against jump and roll obstacles.
 */
using UnityEngine;

public class MissionPromptCheck : MonoBehaviour
{

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            ItemBase item = col.GetComponent<ItemBase>();
            if (item.itemType == ItemType.JumpObstacle)
            {

            }
            if (item.itemType == ItemType.RollObstacle)
            {

            }
        }
    }

}
