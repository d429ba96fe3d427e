using UnityEngine;

/// <summary>
/// The menu scene's gift box: coins or jewels for money, or the new player's gift.
/// </summary>
public class GiftBox : MonoBehaviour
{
    public static GiftBox Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Show(PlayerData.ItemType itemType, bool isNewPlayerGift)
    {
    }

    public void BackOnClick()
    {
    }
}
