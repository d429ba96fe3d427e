/*
 * Monster obstacle whose attack is fired by its trigger child. The attack plays the first child's
 * animation, a particle effect and a sound, then tells the player which side it came from.
 */
using UnityEngine;

public class SuperMonstor : ObstacleBase
{
    public ParticleSystem particeEffect;
    public override void PlayItemAnimation()
    {
    }

    //激活怪物攻击
    public void MonsterAttack()
    {
        transform.GetChild(0).GetComponent<Animation>().Play();
        particeEffect.Play();
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ShockWave);
        // An x of 1.8 or more counts as the right side. Every other position, the middle included,
        // counts as left.
        if (transform.position.x >= 1.8f)
        {
            PlayerController.Instance.SuperMonsterEffect(SuperMosterPos.RoadRight);
        }
        else
        {
            PlayerController.Instance.SuperMonsterEffect(SuperMosterPos.RoadLeft);
        }
    }
}
