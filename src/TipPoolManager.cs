using UnityEngine;

/// <summary>
/// The pool of floating tips and charge particles.
/// </summary>
public class TipPoolManager : MonoBehaviour
{
    public static TipPoolManager Instance;

    public enum CNParticleType
    {
        Blue,
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows "+num" of the type.
    /// </summary>
    public void StringShow(TipType tipType, int num)
    {
    }

    public void Recycle(Transform tip)
    {
    }

    public void SpawnChongNeng(CNParticleType particleType)
    {
    }
}
