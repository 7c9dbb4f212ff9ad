using UnityEngine;

/// <summary>
/// A unit that occupies its hex and can be hit.
/// </summary>
public abstract class TargetController : ModelObjectController {

	public abstract bool IsDead();

	public abstract void Damage(int damage);

	public void PlayBlock() {
		PlayAnimation("Block");
	}

	/// <summary>
	/// Leaves the old hex and occupies the new one. A hex held by another unit refuses the move
	/// unless ignoreMovingOn is set; then the unit stands there while the other keeps the hex.
	/// </summary>
	public bool SetField(GameObject field, bool ignoreMovingOn = false) {
		var hex = field.GetComponent<HexagonController>();

		if (hex._occupiedBy && hex._occupiedBy != this && !ignoreMovingOn) {
			return false;
		}

		if (_field && GetHex()._occupiedBy == this) {
			GetHex()._occupiedBy = null;
		}

		_field = field;

		if (!hex._occupiedBy) {
			hex._occupiedBy = this;
		}

		return true;
	}

	public override void PlaceOn(HexagonController hex) {
		SetField(hex.gameObject, true);
		transform.position = hex.GetPosition();
	}

	public void SetVisible(bool visible) {
		_model.SetActive(visible);
	}
}
