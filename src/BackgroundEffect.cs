using UnityEngine;

/// <summary>
/// The particles behind a box.
/// </summary>
public class BackgroundEffect : MonoBehaviour
{
    public void ShowPS()
    {
        gameObject.SetActive(true);
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
        {
            ps.Play();
        }
    }
}
