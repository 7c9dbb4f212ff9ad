using System.Collections.Generic;
using UnityEngine;

public abstract class MovingUnitController : TargetController {
	/// <summary>
	/// Set by whoever gives the unit its main action (moving on the map, attacking in a battle).
	/// </summary>
	public Ability MainAttackAbility { get; set; }

	/// <summary>
	/// The path chosen for the unit and not walked yet.
	/// </summary>
	public List<HexagonController> _path;

	public void Cancel() {
		_path = null;
	}

	public Renderer GetRenderer() {
		return _model.GetComponent<Renderer>();
	}
}
