/*
 * A drop target whose parent carries an Adapter; it holds an item as its first child. A drop onto
 * an occupied slot asks the adapter to swap, and a drop onto an empty slot asks it to move. Awake
 * records the sibling index, which ResetPosition restores after a drag has raised the slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DragAndDrop
{
public class Slot : MonoBehaviour, IDropHandler
{
	Adapter _handler;
	int _siblingIndex;

	public virtual void Awake()
	{
		_handler = transform.parent.GetComponent<Adapter>();
		_siblingIndex = transform.GetSiblingIndex();
	}

	public Adapter GetHandler()
	{
		return _handler;
	}

	public int GetIndex()
	{
		return _siblingIndex;
	}

	public Item GetItem()
	{
		return transform.childCount > 0 ? transform.GetChild(0).GetComponent<Item>() : null;
	}

	public void ResetPosition()
	{
		transform.SetSiblingIndex(_siblingIndex);
	}

	private void DropItem(Item item)
	{
		if(transform.childCount > 0)
		{
			var childTransform = transform.GetChild(0);
			var targetItem = childTransform.GetComponent<Item>();
			// item.GetSlot is the slot recorded when the drag began.
			_handler.SwapItems(item, item.GetSlot(), targetItem, this);
		}
		else
		{
			_handler.MoveItem(item, item.GetSlot(), this);
		}
	}

	public void OnDrop(PointerEventData eventData)
    {
		var item = eventData.pointerDrag.GetComponent<Item>();
        // A drop back onto the item's own slot does nothing, and so does a dragged object without
        // an Item.
        if(item && item.transform.parent != transform)
		{
			DropItem(item);
		}
	}

}
}
