/*
 * Base class for road segments. It carries a roadType that defaults to Both and requires Init and
 * Reset.
 */
using UnityEngine;

public abstract class RoadBase : MonoBehaviour {

	[HideInInspector]
	public RoadType roadType = RoadType.Both;

	public abstract void Init(RoadType roadType);

	public abstract void Reset();

}
