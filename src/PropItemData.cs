using UnityEngine;
using System.Collections;

/// <summary>
/// A prop button of the HUD (magnet, shield, must-kill) with the player's count of the prop.
/// </summary>
public class PropItemData : MonoBehaviour
{
    public PlayerData.ItemType itemType;
    public tk2dTextMesh numberText;
    /// <summary>
    /// The shade that sweeps off the button while the prop starts.
    /// </summary>
    public tk2dClippedSprite clippedSprite;
    public float clippedTime = 1f;

    public void SetNumberText(int num)
    {
        numberText.text = num.ToString();
    }

    /// <summary>
    /// Marks the prop as in use; the count follows, since starting a prop may spend one.
    /// </summary>
    public void ShowClippedEffect()
    {
        SetNumberText(PlayerData.Instance.GetItemNum(itemType));
        StopCoroutine("ClippedEffect");
        StartCoroutine("ClippedEffect");
    }

    IEnumerator ClippedEffect()
    {
        clippedSprite.gameObject.SetActive(true);
        for (float time = clippedTime; time > 0; time -= Time.deltaTime)
        {
            clippedSprite.ClipRect = new Rect(0, 0, 1, time / clippedTime);
            yield return 0;
        }
        clippedSprite.gameObject.SetActive(false);
    }
}
