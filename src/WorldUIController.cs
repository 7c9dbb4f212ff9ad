using UnityEngine;

/// <summary>
/// The GameUIController of the world map.
/// </summary>
public class WorldUIController : GameUIController {
	public static void AutoResolveBattle(ArmyController attacker, ArmyController defender) {
		throw new System.NotImplementedException();
	}

	public void Refresh() {
		throw new System.NotImplementedException();
	}

	public void SelectTown(TownController town, bool moveCamera) {
		throw new System.NotImplementedException();
	}

	public override void SelectUnit(GameObject selection, bool moveCamera = false) {
		base.SelectUnit(selection, moveCamera);

		if (moveCamera) {
			MoveCamera(_selectedUnit);
		}
	}
}
