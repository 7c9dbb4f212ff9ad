/*
 * A drag-and-drop slot that also finds its parent ArmyAdapter so it can report which army it
 * belongs to.
 */
using UnityEngine;

public class UnitSlot : DragAndDrop.Slot
{
    ArmyAdapter _adapter;

    public override void Awake()
    {
        // The base Awake must run first to set up the handler and sibling index.
        base.Awake();
        _adapter = transform.parent.GetComponent<ArmyAdapter>();
    }

    public ArmyController GetArmy()
    {
        return _adapter.GetArmy();
    }
}
