/*
 * Collectible coin prop: on pickup it plays the player's coin particle, adds the current coin
 * multiple to the collected total, plays a sound, hides itself and sends a coin effect toward a
 * fixed UI point.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using PathologicalGames;
public class Coin : PropsBase
{
    private SpawnPool itemPool;

    public override void Init()
    {
        base.Init();
    }

    public override void GetItem()
    {
        PlayerController.Instance.PlayGetCoinParticle();
        GameData.Instance.CollectCoin += GameData.Instance.CoinMultiple;
        AudioManger.Instance.PlaySound(AudioManger.SoundName.Get);
        HideObj();
        CollectEffectManager.Instance.Place("UICoin", new Vector3(47, 375, 0));
    }

    public override void PlayItemAnimation()
    {
        animation.Play();
    }

    public override void Reset()
    {
        base.Reset();
        animation.Stop();
    }
}
