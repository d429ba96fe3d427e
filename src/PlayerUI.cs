using UnityEngine;

/// <summary>
/// The run's HUD: HP, coins and energy following GameData, the prop buttons and the timed bars.
/// </summary>
public class PlayerUI : MonoBehaviour
{
    public static PlayerUI Instance;

    public PropItemData MagnetItemData;
    public PropItemData ShieldItemData;
    public PropItemData MustKillItemData;

    public UIProgress MagnetTimeProgress;
    public UIProgress ProtectOnceTimeProgress;

    public tk2dTextMesh HPCount;
    public tk2dTextMesh CoinCount;
    public tk2dTextMesh EnergyCount;

    void Awake()
    {
        Instance = this;
        ShowEnergy(0);
    }

    void OnEnable()
    {
        GameData.Instance.PlayerHPEvent += ShowHP;
        GameData.Instance.CollectCoinEvent += ShowCoin;
        GameData.Instance.PlayerEnergyEvent += ShowEnergy;
        ShowHP(GameData.Instance.PlayerHP);
        ShowCoin(GameData.Instance.CollectCoin);
        MagnetItemData.SetNumberText(PlayerData.Instance.GetItemNum(PlayerData.ItemType.Magnet));
        ShieldItemData.SetNumberText(PlayerData.Instance.GetItemNum(PlayerData.ItemType.ProtectShield));
        MustKillItemData.SetNumberText(PlayerData.Instance.GetItemNum(PlayerData.ItemType.MustKill));
    }

    void OnDisable()
    {
        GameData.Instance.PlayerHPEvent -= ShowHP;
        GameData.Instance.CollectCoinEvent -= ShowCoin;
        GameData.Instance.PlayerEnergyEvent -= ShowEnergy;
    }

    void ShowHP(float hp)
    {
        HPCount.text = ((int)hp).ToString();
    }

    void ShowCoin(float coin)
    {
        CoinCount.text = ((int)coin).ToString();
    }

    /// <summary>
    /// The energy bar's fill, 0 to 1; energy got while giant keeps it full.
    /// </summary>
    void ShowEnergy(float percent)
    {
        EnergyCount.text = (int)(Mathf.Clamp01(percent) * 100) + "%";
    }

    void MagnetOnClick()
    {
        UseProps(PlayerData.ItemType.Magnet);
    }

    void ShieldOnClick()
    {
        UseProps(PlayerData.ItemType.ProtectShield);
    }

    void MustKillOnClick()
    {
        UseProps(PlayerData.ItemType.MustKill);
    }

    /// <summary>
    /// Starts one prop from the player's stock. With none left the game pauses for the coin gift, as
    /// the other shortfalls of the run open it; the gift box unpauses it when closed (or through
    /// BuyPropsCallBack when paid).
    /// </summary>
    void UseProps(PlayerData.ItemType itemType)
    {
        if (GameData.Instance.IsPause || GameData.Instance.IsDead || GameData.Instance.isWin)
        {
            return;
        }
        if (PlayerData.Instance.GetItemNum(itemType) <= 0)
        {
            GameData.Instance.IsPause = true;
            GameGiftBox.Instance.Show(PlayerData.ItemType.Coin, true);
            return;
        }
        switch (itemType)
        {
            case PlayerData.ItemType.Magnet:
                PlayerData.Instance.ReduceItemNum(itemType, 1);
                PlayerController.Instance.StartMagnetCheck(GameData.MagnetUseTime * GameData.Instance.MagnetUseTimeAddPercent);
                break;
            case PlayerData.ItemType.ProtectShield:
                // A raised shield takes its own one from the stock.
                if (!PlayerController.Instance.CheckProtectShield())
                {
                    PlayerController.Instance.ShowProtectShield(GameData.ProtectShieldTime * GameData.Instance.ProtectShieldTimeAddPercent);
                }
                break;
            case PlayerData.ItemType.MustKill:
                PlayerData.Instance.ReduceItemNum(itemType, 1);
                PlayerController.Instance.StartMustKillSkill(GameData.MustKillDistance);
                break;
        }
    }

    /// <summary>
    /// The gift box's answer to a gift bought during the run ("Success" when paid): the run goes on.
    /// </summary>
    public void BuyPropsCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            GameData.Instance.IsPause = false;
        }
    }
}
