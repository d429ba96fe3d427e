/*
 * Shield pickup. If no shield is active and the player is not enlarged, it shows a shield for
 * ProtectShieldTime times ProtectShieldTimeAddPercent (for example, 10 and 1.5 give 15), then
 * hides itself.
 */
using UnityEngine;

public class ProtectShield : PropsBase
{

    public override void GetItem()
    {
        if (PlayerController.Instance.CheckProtectShield())
        {
            return;
        }
        if (GameData.Instance.curPlayerState == PlayerState.Enlarge)
        {
            return;
        }
        PlayerController.Instance.ShowProtectShield(GameData.ProtectShieldTime*GameData.Instance.ProtectShieldTimeAddPercent);
        HideObj();
    }
}
