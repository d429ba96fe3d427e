/*
 * Speed boost pickup. It is ignored while the player is enlarged; otherwise it plays a sound and
 * starts a speed-up lasting GameData.SpeedUpTime.
 */
using UnityEngine;

public class SpeedUp : PropsBase
{
    public override void GetItem()
    {
        if (GameData.Instance.CurPlayerState == PlayerState.Enlarge)
        {
            return;
        }
        AudioManger.Instance.PlaySound(AudioManger.SoundName.SpeedUp);
        PlayerController.Instance.StartSpeedUp(GameData.SpeedUpTime);
    }

    public override void PlayItemAnimation()
    {
        // Requires a direct child named ParticleSystem, which plays on approach and stops on
        // Reset.
        transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>().Play();
    }

    public override void Reset()
    {
        base.Reset();
        transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>().Stop();
    }
}
