/*
 * Starts magnet absorption toward this object for each Item-tagged collider entering its trigger.
 */
using UnityEngine;

public class MagnetCheck : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            col.GetComponent<ItemBase>().UseAbsorbAnim(transform);
        }

    }
}
