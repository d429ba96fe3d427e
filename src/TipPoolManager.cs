using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// The pool of floating tips ("TipPool"): a pickup's ItemParticle, the "+n" TipItem it shows, and
/// the charge particles.
/// </summary>
public class TipPoolManager : MonoBehaviour
{
    public static TipPoolManager Instance;

    public enum CNParticleType
    {
        Blue,
    }

    /// <summary>
    /// How long a charge particle plays before it goes back to the pool.
    /// </summary>
    public float chongNengTime = 1f;

    private SpawnPool tipPool;

    void Awake()
    {
        Instance = this;
        tipPool = PoolManager.Pools["TipPool"];
    }

    /// <summary>
    /// Shows "+num" of the type.
    /// </summary>
    public void StringShow(TipType tipType, int num)
    {
        tipPool.Spawn("ItemParticle").GetComponent<ItemParticle>().PlayParticle(tipType, num, tipPool);
    }

    public void Recycle(Transform tip)
    {
        tipPool.Despawn(tip);
    }

    /// <summary>
    /// The prefab of each type is named "ChongNeng" + type.
    /// </summary>
    public void SpawnChongNeng(CNParticleType particleType)
    {
        StartCoroutine(ChongNengEffect(tipPool.Spawn("ChongNeng" + particleType)));
    }

    IEnumerator ChongNengEffect(Transform particle)
    {
        particle.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(chongNengTime);
        Recycle(particle);
    }
}
