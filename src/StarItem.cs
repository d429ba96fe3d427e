/*
 * Moves a pooled star to a random local position and fades it in over one second. It then shrinks
 * and rotates the star for three seconds before handing it back to StarPoolManager.
 */
using UnityEngine;
using Holoville.HOTween;

public class StarItem : MonoBehaviour {

	public void Show(){
		int xRan=Random.Range(-230,230);
		int yRan=Random.Range(-390,390);
		transform.localPosition=new Vector3(xRan,yRan,0);

		tk2dSprite star=transform.GetComponent<tk2dSprite>();
		star.scale=Vector3.one;
		star.color=new Color(1,1,1,0);
		HOTween.To(star,1.0f,new TweenParms().Prop("color",new Color(1,1,1,0.1f)).Ease(EaseType.Linear));
		// This tween waits for the fade-in, then scale falls to zero while alpha rises to 0.3.
		HOTween.To(star,3.0f,new TweenParms().Prop("scale",Vector3.zero).Prop("color",new Color(1,1,1,0.3f)).Ease(EaseType.Linear).Delay(1.0f));
		HOTween.To(transform,3.0f,new TweenParms().Prop("localRotation",Quaternion.Euler(0,0,-90)).Ease(EaseType.Linear).OnComplete(Recycle).Delay(1.0f));
	}

	private void Recycle(){
		StarPoolManager.Instance.Recycle(transform);
	}
}
