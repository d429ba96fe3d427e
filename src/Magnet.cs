/*
 * Magnet pickup: collecting it starts the player's magnet check for a scaled time and hides the
 * item, while the child Model animation and ParticleSystem play with the item and stop on reset.
 */
using UnityEngine;

public class Magnet : PropsBase
{
	//动画播放控制
	private Animation anim;		//吸铁石动画
	private ParticleSystem particle;		//吸铁石粒子特效	
	
	public override void  GetItem()
	{
		// The duration is the base time times the add-percent factor, so a base of 10 with a
		// factor of 1.2 gives 12.
		PlayerController.Instance.StartMagnetCheck(GameData.MagnetUseTime * GameData.Instance.MagnetUseTimeAddPercent);
		HideObj();
	}
	
	public override void PlayItemAnimation()
	{
		if (anim == null) {
			anim = this.transform.FindChild("Model").GetComponent<Animation>();
			particle = this.transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();
		}
		anim.Play();
		particle.Play();
	}
	
	public override void Reset ()
	{
		base.Reset();
		if (anim == null) {
			anim = this.transform.FindChild("Model").GetComponent<Animation>();
			particle = this.transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();
		}
		anim.Stop();
		particle.Stop();
	}
}
