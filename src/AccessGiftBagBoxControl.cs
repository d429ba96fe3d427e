using UnityEngine;

/// <summary>
/// The paid gift bags box, one GiftBagItem row per AccessGiftBagData row.
/// </summary>
public class AccessGiftBagBoxControl : UIBoxBase
{
    public static AccessGiftBagBoxControl Instance;

    void Awake()
    {
        Instance = this;
    }
}
