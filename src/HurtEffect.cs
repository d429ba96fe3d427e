/*
 * Flashes every sliced sprite under this object red three times when Show is called, by tweening
 * each colour between opaque and transparent red.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class HurtEffect : MonoBehaviour
{
    public static HurtEffect Instance;
    tk2dSlicedSprite[] HurtSlicedSprite;

    void Awake()
    {
        Instance = this;
        // The sprites are collected once, so children added later are not flashed.
        HurtSlicedSprite = GetComponentsInChildren<tk2dSlicedSprite>();
    }

    public void Show()
    {
        StartCoroutine("IEHurtEffect");
    }

    /// <summary>
    /// Each pulse fades in over 0.3 s and then fades out; the 0.5 s waits leave 0.2 s fully clear
    /// before the next pulse, about 2.2 s in all.
    /// </summary>
    IEnumerator IEHurtEffect()
    {
        ShowHurtEffect();
        yield return new WaitForSeconds(0.3f);
        HideHurtEffect();
        yield return new WaitForSeconds(0.5f);
        ShowHurtEffect();
        yield return new WaitForSeconds(0.3f);
        HideHurtEffect();
        yield return new WaitForSeconds(0.5f);
        ShowHurtEffect();
        yield return new WaitForSeconds(0.3f);
        HideHurtEffect();
    }

    void ShowHurtEffect()
    {
        for (int i = 0; i < HurtSlicedSprite.Length; i++)
        {
            HOTween.To(HurtSlicedSprite[i], 0.3f, new TweenParms().Prop("color", new Color(1, 0, 0, 1)));
        }
    }

    void HideHurtEffect()
    {
        for (int i = 0; i < HurtSlicedSprite.Length; i++)
        {
            HOTween.To(HurtSlicedSprite[i], 0.3f, new TweenParms().Prop("color", new Color(1, 0, 0, 0)));
        }
    }
}
