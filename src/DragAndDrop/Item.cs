/*
 * A draggable UI element that follows the pointer relative to its slot and snaps to its parent
 * when the drag ends. OnBeginDrag records the parent slot, moves it last in sibling order so it
 * draws above the others, and notifies the slot's adapter. OnEndDrag restores that order. An
 * optional IRayCastTargets is switched on for the drag and off afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DragAndDrop
{
public class Item : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
	CanvasGroup _canvasGroup;
	Slot _slot;

	IRayCastTargets _targets;

	public virtual void Awake()
	{
		_canvasGroup = GetComponent<CanvasGroup>();
	}

	public Slot GetSlot()
	{
		return _slot;
	}

	void SetRaycastTargets(bool value)
	{
		if(_targets != null)
			_targets.SetRaycastTargets(value);
	}

	public void SetRaycastTargets(IRayCastTargets targets)
	{
		_targets = targets;
	}

	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		// Turning off blocksRaycasts lets the pointer hit the slot under the dragged item, so
		// OnDrop reaches that slot.
		_canvasGroup.blocksRaycasts = false;

		_slot = transform.parent.GetComponent<Slot>();

		SetRaycastTargets(true);

		if(_slot == null)
			return;
		_slot.transform.SetAsLastSibling();
		_slot.GetHandler().OnDragStart(this);
	}

	public virtual void OnDrag(PointerEventData eventData)
	{
		if(_slot == null)
			return;
		Vector3 delta = eventData.position - eventData.pressPosition;
		// The item moves by the pointer's offset from the press point, starting from the slot's
		// position.
		transform.position = _slot.transform.position + delta;
	}

	public virtual void OnEndDrag(PointerEventData eventData)
	{
		_canvasGroup.blocksRaycasts = true;
		SetRaycastTargets(false);
		if(_slot == null)
			return;
		_slot.ResetPosition();
		// The adapter may have reparented the item during the drop, so it snaps to whatever parent
		// it has now.
		transform.position = transform.parent.position;
	}

	public virtual void OnPointerClick(PointerEventData eventData)
	{}
}
}
