/*
 * After a 0.1 s delay, spawns a TipItem from the given pool to show the tip type and count 120
 * units up, then after 1.3 s more hands this object back to TipPoolManager.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ItemParticle : MonoBehaviour
{
    Transform TipTran;
    SpawnPool TipObjPool;
    TipType tipType;
    int ItemNum;

    public void PlayParticle(TipType type, int num,SpawnPool tipsPooll)
    {
        tipType = type;
        ItemNum = num;
        // These are stored because the coroutine reads them after its delay.
        TipObjPool = tipsPooll;

        StartCoroutine(DelayEffect());
    }

    IEnumerator DelayEffect()
    {
        yield return new WaitForSeconds(0.1f);

        TipTran = TipObjPool.Spawn("TipItem");
        TipTran.GetComponent<TipItemData>().Show(tipType, ItemNum, new Vector3(0, 120, 0));

        yield return new WaitForSeconds(1.3f);
        TipPoolManager.Instance.Recycle(transform);
    }
}
