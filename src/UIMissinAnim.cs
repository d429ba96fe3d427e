/*
 * Shows a mission icon that slides from below to a given position, then despawns itself back into
 * the ItemPool spawn pool.
 */
using UnityEngine;
using Holoville.HOTween;
using PathologicalGames;

public class UIMissinAnim : MonoBehaviour
{

    public tk2dSprite icon;
    SpawnPool itemPool;
    public void Anim(Vector3 pos, string missionIconSprite)
    {
        if (itemPool == null)
        {
            itemPool = PoolManager.Pools["ItemPool"];
        }
        icon.SetSprite(missionIconSprite);
        // Kills any running tween on this transform, so a repeated call starts cleanly from the
        // bottom position.
        HOTween.Kill(transform);
        transform.localPosition = new Vector3(0f, -160f, 0f);
        this.gameObject.SetActive(true);
        HOTween.To(transform, 0.5f, new TweenParms().Prop("localPosition", pos).OnComplete(Reset));
    }

    void Reset()
    {
        itemPool.Despawn(transform);
    }
}
