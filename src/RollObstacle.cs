/*
 * Obstacle the player passes by rolling. In the Roll state nothing happens except counting
 * RollAndJump slides; otherwise the base collision logic applies.
 */
using UnityEngine;

public class RollObstacle : ObstacleBase
{
    public override void GetItem()
    {
        if (GameData.Instance.CurPlayerState == PlayerState.Roll)
        {
            if (itemType == ItemType.RollAndJump)
            {
                GameData.Instance.XiahuaRollAndJumpCount++;  
            }
            return;
        }
        base.GetItem();
    }

    public override void Reset()
    {
        base.Reset();
        //广告板障碍物的四肢并不需要还原
        if (this.itemType == ItemType.BillboardObstacle)
        {
            return;
        }
        // On reset, moves every child back to the obstacle's origin, except for billboard
        // obstacles.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = Vector3.zero;
        }
    }
}
