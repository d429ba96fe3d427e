/*
 * Starts an item's own animation when an Item-tagged collider enters this trigger.
 */
using UnityEngine;

public class ItemAnimationCheck : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            col.GetComponent<ItemBase>().PlayItemAnimation();
        }
    }
}
