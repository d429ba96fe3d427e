using UnityEngine;

/// <summary>
/// The run's HUD: the prop buttons and the timed bars.
/// </summary>
public class PlayerUI : MonoBehaviour
{
    public static PlayerUI Instance;

    public PropItemData MagnetItemData;
    public PropItemData ShieldItemData;
    public PropItemData MustKillItemData;

    public UIProgress MagnetTimeProgress;
    public UIProgress ProtectOnceTimeProgress;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The gift box's answer to a prop bought during the run ("Success" when paid).
    /// </summary>
    public void BuyPropsCallBack(string result)
    {
    }
}
