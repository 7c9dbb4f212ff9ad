/*
 * Fills its slot children with draggable items for an army's stacks, then mirrors each drag move
 * or swap onto the army by slot index before telling the listener. Short and long clicks also go
 * to the listener, which may be null, as when a battle passes none.
 */
using UnityEngine;
using DragAndDrop;

/// <summary>
/// Shows an army's slots; its direct children are UnitSlots in slot order. Moves and swaps made by
/// dragging reach the army and then the listener.
/// </summary>
public class ArmyAdapter : Adapter, IRayCastTargets {
	private ArmyController _army;
	private IArmyAdapterListener _listener;

	public void SetArmy(ArmyController army, IArmyAdapterListener listener, bool enableActivation) {
		_army = army;
		_listener = listener;
		var units = army.GetUnits();

		// Child i shows army slot i, so there must be no more children than SlotsCount; each child
		// is emptied first, so a refill never doubles items.
		for (int i = 0; i < transform.childCount; i++) {
			var slot = transform.GetChild(i);
			UnityHelper.DestroyChildren(slot);

			if (units[i] != null) {
				ArmyPanel.UnitItem.Create(units[i], slot, this, enableActivation).SetRaycastTargets(this);
			}
		}
	}

	public ArmyController GetArmy() {
		return _army;
	}

	public void ClickItem(ArmyController.ArmyUnit unit) {
		if (_listener != null) {
			_listener.OnClickItem(unit, false);
		}
	}

	public void OnLongClick(ArmyPanel.UnitItem item) {
		if (_listener != null) {
			_listener.OnClickItem(item.GetUnit(), true);
		}
	}

	public override void OnDragStart(Item item) {
		if (_listener != null) {
			_listener.OnDragStart();
		}
	}

	public override void MoveItem(Item item, Slot from, Slot to) {
		base.MoveItem(item, from, to);
		// ArmyController.MoveUnit swaps, so a stack dropped on an empty slot leaves null behind
		// it.
		_army.MoveUnit(from.GetIndex(), to.GetIndex());

		if (_listener != null) {
			_listener.OnMoveUnit(((ArmyPanel.UnitItem)item).GetUnit(), from.GetIndex(), to.GetIndex());
		}
	}

	public override void SwapItems(Item item1, Slot slot1, Item item2, Slot slot2) {
		base.SwapItems(item1, slot1, item2, slot2);
		_army.SwapUnits(slot1.GetIndex(), slot2.GetIndex());

		if (_listener != null) {
			_listener.OnSwapUnits(((ArmyPanel.UnitItem)item1).GetUnit(), ((ArmyPanel.UnitItem)item2).GetUnit());
		}
	}

	public void SetRaycastTargets(bool enable) {
		SetSlotsRaycastTargets(enable);
	}
}
