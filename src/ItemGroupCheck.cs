/*
 * Keeps the road supplied with item groups. Touching a group's leave collider removes that group,
 * and crossing an enter collider creates the next random group.
 */
using UnityEngine;

public class ItemGroupCheck : MonoBehaviour
{
    /// <summary>
    /// Set on entry so the matching exit does not create a second group. An exit with no recorded
    /// entry creates a group itself.
    /// </summary>
    bool isCreated = false;
    void OnTriggerEnter(Collider col)
    {
        //离开物品组
        if (col.CompareTag("LeaveItemGroupCollider"))
        {
            // The collider's parent transform is the group that gets removed.
            CreateItemGroupManage.Instance.RemoveItemGroup(col.transform.parent);
        }
        //进入物品组，生成下一个物品组；
        if (col.CompareTag("EnterItemGroupCollider"))
        {
            CreateItemGroupManage.Instance.CreateRandomItemGroup();
            isCreated = true;
        }
    }


    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("EnterItemGroupCollider"))
        {
            if (isCreated)
            {
                isCreated = false;
                return;
            }
            isCreated = false;
            CreateItemGroupManage.Instance.CreateRandomItemGroup();
        }
    }


}
