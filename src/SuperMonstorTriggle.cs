/*
 * Fires the parent SuperMonstor's attack when the player enters this trigger, so the parent must
 * carry that component.
 */
using UnityEngine;

public class SuperMonstorTriggle : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            transform.parent.GetComponent<SuperMonstor>().MonsterAttack();
        }
    }
}
