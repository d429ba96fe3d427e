/*
 * When an Item-tagged collider enters this trigger, the item applies its pickup effect, unless
 * magnet absorption is already pulling it in.
 */
using UnityEngine;

public class EnlargeCheck : MonoBehaviour {

	
	 void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            ItemBase itemBase = col.GetComponent<ItemBase>();
            if (itemBase.isUseAbsorbing)
            {
                return;
            }
            itemBase.GetItem();
        }
    }
}
