using UnityEngine;

/// <summary>
/// An army's main ability on the map: a first click chooses a hex within its moves and the path
/// there, a second walks it.
/// </summary>
public class MoveAbility : Ability {

	public override void Highlight(GameUIController ui) {
		var army = (ArmyController)ui.SelectedUnit();

		ui._playground.HighlightRange(ui._playground.GetRange(army.GetHex(), army.Moves).Keys, SelectionFlag.Range);
		ui._playground.HighlightHexes(army._path, SelectionFlag.Path);
		ui._pathController.ShowPath(army._path);
	}

	/// <summary>
	/// A hex of its own side's unit lets the click select that unit instead.
	/// </summary>
	public override AbilityReturn SelectTarget(GameObject target, GameUIController ui) {
		var army = (ArmyController)ui.SelectedUnit();
		var hex = target.GetComponent<HexagonController>();
		var unit = hex._occupiedBy as OwnedObjectController;

		if (unit && unit.GetOwner() == army.GetOwner()) {
			return AbilityReturn.CanDeselect;
		}

		army._path = ui._playground.FindPath(army.GetHex(), hex, army.Moves);

		return army._path != null ? AbilityReturn.Success : AbilityReturn.None;
	}

	public override AbilityReturn DoAction(GameObject target, GameUIController ui) {
		var army = (ArmyController)ui.SelectedUnit();

		ui.SetAction(new MoveAction(army, army._path, ui._game));
		army.Cancel();

		return AbilityReturn.Success;
	}
}
