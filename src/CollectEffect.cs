/*
 * Flies a spawned collect effect along a cubic Bezier curve from a start point to a fixed end
 * point, then hands it back to CollectEffectManager. The start point depends on the current road
 * state and player state in GameData. AnimEffect starts the coroutine, which moves the object once
 * per frame for 50 frames and then recycles it.
 */
using UnityEngine;
using System.Collections;

public class CollectEffect : MonoBehaviour {
	private Vector3 startPos;
	private Vector3 endPos = new Vector3(47,375,0);
	public Bezier myBezier;
	private Vector3 velocity = Vector3.zero;
	private float moveTime = 0.8f;
	private float controlX,controlY;
	
	public void AnimEffect()
	{
		StartCoroutine(BezierEffect());
	}
	
	private IEnumerator BezierEffect(){
				
		if(GameData.Instance.CurPlayerRoadState == PlayerRoadState.TunnelRoad){
			startPos = new Vector3(0,100,0);
		}else{
			switch(GameData.Instance.CurPlayerState){
	 		case PlayerState.Jump:
				startPos = Vector3.zero;
				break;
			case PlayerState.Enlarge:
				startPos = Vector3.zero;
				break;
			case PlayerState.Roll:
				startPos = new Vector3(0,-150,0);
				break;
			default:
				startPos = new Vector3(0,-100,0);
				break;
			}
		}
		
		// The integer overload of Random.Range is used, so the curve's bend is randomised anew for
		// every effect.
		controlX = Random.Range(-80, 80);
		controlY = -20.0f;
		
		// Both control points are equal, so the curve bends toward (controlX, -20). controlX is an int
		// from -80 to 79.
		myBezier = new Bezier(startPos, new Vector3(controlX, controlY, 0),
			new Vector3(controlX, controlY, 0), endPos);
		
		// t runs 0.02, 0.04 … 1.0, so the last frame lands exactly on endPos, and the start point
		// itself is never drawn.
		for (int i=1; i<=50; ++i) {
			transform.position = myBezier.GetPointAtTime((float)(i*0.02));
			
			yield return 0;
		}

		// Recycle despawns this object and also removes it from the manager's active list.
		CollectEffectManager.Instance.Recycle(transform);
		StopCoroutine("BezierEffect");
	}

}
