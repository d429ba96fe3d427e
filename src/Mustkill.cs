/*
 * Must-kill pickup: collecting it starts the player's must-kill skill over a fixed distance and
 * hides the item, and its Model animation and ParticleSystem play with the item and stop on reset.
 */
using UnityEngine;

public class Mustkill : PropsBase
{
	public override void  GetItem()
	{
		PlayerController.Instance.StartMustKillSkill(GameData.MustKillDistance);
		HideObj();
	}
	
	public override void PlayItemAnimation()
	{
		this.transform.FindChild("Model").GetComponent<Animation>().Play();
		this.transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>().Play();
	}
	
	public override void Reset ()
	{
		base.Reset();
		this.transform.FindChild("Model").GetComponent<Animation>().Stop();
		this.transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>().Stop();
	}
}
