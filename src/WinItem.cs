/*
 * Pickup that calls PlayerController.Win when collected.
 */
using UnityEngine;

public class WinItem : PropsBase
{
    public override void GetItem()
    {
        PlayerController.Instance.Win();
    }
}
