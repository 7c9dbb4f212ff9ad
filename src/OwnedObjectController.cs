using UnityEngine;

public class OwnedObjectController : GameObjectController {
	protected PlayerController _owner;

	public virtual PlayerController GetOwner() {
		return _owner;
	}

	/// <summary>
	/// The object moves into the new owner's folder of its kind, and the old owner hears of it.
	/// </summary>
	public void SetOwner(PlayerController owner) {
		var oldOwner = _owner;

		_owner = owner;
		transform.SetParent(GetFolder(owner));

		EventController.OnOwnerShipChanged(this, oldOwner, owner);
	}

	protected virtual Transform GetFolder(PlayerController owner) {
		return owner._places;
	}

	/// <summary>
	/// An army that comes onto a place claims it for its owner.
	/// </summary>
	public virtual void Visit(ArmyController visitor) {
		SetOwner(visitor.GetOwner());
	}
}
