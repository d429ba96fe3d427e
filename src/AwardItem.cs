/*
 * Sets up one reward tile (icon, count text, background and particles) in one of two modes: a
 * small preview tile or a large awarded tile. The owner calls InitContinuouItem once per tile and
 * passes the icon name, count and item type. Coins show the bare number, and every other type
 * shows it after an "X". Award mode hides the background, raises the sorting orders and starts the
 * particles shortly afterwards through DelayParticle. Preview mode turns the particles off and
 * shows the background.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AwardItem : MonoBehaviour {

    public tk2dSprite iconSprite;
    public tk2dTextMesh numText;
    public Transform Bg;
    public ParticleSystem particleEffect;

    /// <summary>
    /// Example text: coin 500 shows as "500" and magnet 3 shows as "X3". isAward picks the large
    /// layout with sorting orders 69/70 over the preview layout with 57/58. In each pair the text
    /// is one order above the icon, so the count draws on top.
    /// </summary>
    public void InitContinuouItem(string iconName, int num, PlayerData.ItemType type, bool isAward)
    {
        iconSprite.SetSprite(iconName);
        if (type == PlayerData.ItemType.Coin)
        {
            numText.text = num.ToString();
            if (isAward)
            {
                iconSprite.scale = Vector3.one;
                iconSprite.SortingOrder = 69;
                numText.SortingOrder = 70;
                numText.scale = new Vector3(0.5f, 0.5f, 1f);
                Bg.gameObject.SetActive(false);
                // The particle object is switched on after a short delay, not here. Calling this
                // again in award mode starts another coroutine.
                StartCoroutine(DelayParticle());
            }
            else
            {
                // Putting a tile back into preview mode also switches off any particles that an
                // earlier award-mode call turned on.
                particleEffect.gameObject.SetActive(false);
                iconSprite.SortingOrder = 57;
                numText.SortingOrder = 58;
                numText.scale = new Vector3(0.4f, 0.4f, 1f);
                // Only coins shrink in preview mode (0.65). Other types keep full scale.
                iconSprite.scale = new Vector3(0.65f, 0.65f, 1f);
                Bg.gameObject.SetActive(true);
            }
        }
        else
        {
            numText.text = "X" + num.ToString();
            if (isAward)
            {
             

                // Every branch gives full scale, so non-coin icons are the same size for every
                // type and in both modes.
                if (type == PlayerData.ItemType.Aircraft)
                {
                    iconSprite.scale = Vector3.one;
                }
                else if (type == PlayerData.ItemType.Magnet)
                {
                    iconSprite.scale = Vector3.one;
                }
                else if (type == PlayerData.ItemType.MultipleCoin)
                {
                    iconSprite.scale = Vector3.one;
                }
                else
                {
                    iconSprite.scale = Vector3.one;
                }
                iconSprite.SortingOrder = 69;
                numText.SortingOrder = 70;
                numText.scale = new Vector3(0.5f, 0.5f, 1f);
                Bg.gameObject.SetActive(false);
                StartCoroutine(DelayParticle());
                
            }
            else
            {
                
                if (type == PlayerData.ItemType.Aircraft)
                {
                    iconSprite.scale = Vector3.one;
                }
                else if (type == PlayerData.ItemType.Magnet)
                {
                    iconSprite.scale = Vector3.one;
                }
                else if (type == PlayerData.ItemType.MultipleCoin)
                {
                    iconSprite.scale = Vector3.one;
                }
                else
                {
                    iconSprite.scale = Vector3.one;
                }
                numText.scale = new Vector3(0.4f, 0.4f, 1f);
                Bg.gameObject.SetActive(true);
                iconSprite.SortingOrder = 57;
                numText.SortingOrder = 58;
                particleEffect.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits 0.05 s of scaled game time, then switches on and plays the particle system. The
    /// coroutine stops if the tile's GameObject is deactivated before then.
    /// </summary>
    private IEnumerator DelayParticle()
    {
        yield return new WaitForSeconds(0.05f);
        particleEffect.gameObject.SetActive(true);
        particleEffect.Play();
    }
}
