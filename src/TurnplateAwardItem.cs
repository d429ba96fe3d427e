/*
 * Behaviour with an empty Start. It holds no state or logic.
 */
using Holoville.HOTween;
using UnityEngine;

public class TurnplateAwardItem : MonoBehaviour {

	void Start () {
	
	}
}
