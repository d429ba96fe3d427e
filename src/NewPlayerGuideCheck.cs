/*
 * Shows a new-player guide when a collider tagged "Item" enters this trigger, chosen from that
 * item's ItemBase type.
 */
using UnityEngine;

public class NewPlayerGuideCheck : MonoBehaviour {

	private ItemBase item;

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Item")) {
			item = col.GetComponent<ItemBase>();
			CheckItemType(item.itemType);
		}
	}

	private void CheckItemType(ItemType type)
	{
		switch (type) {
		case ItemType.JumpObstacle:
			NewPlayerGuide.Instance.Show(GuideType.Jump);
			break;
		case ItemType.RollObstacle:
			NewPlayerGuide.Instance.Show(GuideType.Roll);
			break;
		case ItemType.CommonObstacle:
			// An obstacle at x = 1 gives Left, and one at x = -1 gives Right; x = 0 also gives
			// Left.
			if(item.transform.localPosition.x >= 0)
			{
				NewPlayerGuide.Instance.Show(GuideType.Left);
			}else
			{
				NewPlayerGuide.Instance.Show(GuideType.Right);
			}
			break;
		default:
			break;
		}
	}
}
