/*
 * Base handler for drag-and-drop slots. The default move and swap reparent the items and snap them
 * to their new slots' positions, and subclasses can override these hooks.
 */
using UnityEngine;

namespace DragAndDrop
{
public class Adapter : MonoBehaviour
{
	public virtual void OnDragStart(Item item)
	{}

	public virtual void MoveItem(Item item, Slot from, Slot to)
	{
		item.transform.SetParent(to.transform);
		item.transform.position = to.transform.position;
	}

	public virtual void SwapItems(Item item1, Slot slot1, Item item2, Slot slot2)
	{
		item1.transform.SetParent(slot2.transform);
		item1.transform.position = slot2.transform.position;
		
		item2.transform.SetParent(slot1.transform);
		item2.transform.position = slot1.transform.position;
	}

	public void SetSlotsRaycastTargets(bool enabled)
	{
		// Each child of the adapter must be a slot with an Image; raycastTarget controls whether
		// the slots can receive drops.
		foreach(Transform slot in transform)
			slot.GetComponent<UnityEngine.UI.Image>().raycastTarget = enabled;
	}
}
}
