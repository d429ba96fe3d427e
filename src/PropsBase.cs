/*
 * Base for pickups that a magnet can pull in. UseAbsorbAnim starts a coroutine that glides the
 * prop toward a point just ahead of the target, then calls GetItem and resets. isUseAbsorbing
 * stays true during the glide, which makes EnlargeCheck skip a second pickup. Subclasses supply
 * the actual pickup effect.
 */
using UnityEngine;
using System.Collections;

public class PropsBase : ItemBase
{
    private float magnetTime;
    private float magnetCountTime;
    private float maxMagnetMoveTime;
    public bool isCanBeAbsorb = true;
    //是否可以被吸附
    private Vector3 velocity = Vector3.zero;

    public override void Init()
    {
        isUseAbsorbing = false;
    }

    public override void GetItem()
    {

    }

    public override void PlayItemAnimation()
    {

    }

    public override void Reset()
    {
        isUseAbsorbing = false;
    }


    /// <summary>
    /// Only active props start the glide, since Unity cannot start coroutines on inactive objects.
    /// </summary>
    public override void UseAbsorbAnim(Transform target)
    {
        if (!isCanBeAbsorb)
        {
            return;
        }
        //被吸铁石吸附效果
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(UseAbsorb(target));
        }

    }

    IEnumerator UseAbsorb(Transform target)
    {
        bool isLoop = true;
        isUseAbsorbing = true;
        // Smoothing time is shorter at higher speed: maxRunSpeed 40 and runSpeed 20 give 1 second.
        // It then shrinks by 0.05 each frame, down to about 0.1.
        magnetTime = GameData.Instance.maxRunSpeed / (GameData.Instance.runSpeed * 2f);
        magnetCountTime = 0f;
        maxMagnetMoveTime = 0.3f;
        while (isLoop)
        {

            transform.position = Vector3.SmoothDamp(transform.position, target.position + new Vector3(0, 0.5f, 3), ref velocity, magnetTime);
            if (magnetTime > 0.1f)
            {
                magnetTime -= 0.05f;
            }
            magnetCountTime += Time.smoothDeltaTime;
            // The glide ends within 0.6 of the point 0.5 above and 3 ahead of the target, or after
            // 0.3 seconds, and then the pickup is applied.
            if (Vector3.Distance(transform.position, target.position + new Vector3(0, 0.5f, 3)) < 0.6f || magnetCountTime > maxMagnetMoveTime)
            {
                isLoop = false;
                GetItem();
            }
            yield return 0;

        }
        //使用完清除数据
        this.Reset();
        StopCoroutine("UseAbsorb");
        yield return 0;
    }

    protected virtual void HideObj()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void BeAttackedAnimation()
    {

    }
}
