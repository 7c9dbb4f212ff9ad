using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks an army along a path, a hex and a move at a time. On the last hex it visits the place
/// there; an enemy army or a defended enemy town on the way is fought from the hex before it, and
/// the walk ends there.
/// </summary>
public class MoveAction : IAction {
	private const float StepTime = 0.25f;

	private ArmyController _army;
	private List<HexagonController> _path;
	private GameController _game;
	private ActionState _state = ActionState.Finished;
	private float _nextStep;

	public MoveAction(ArmyController army, List<HexagonController> path, GameController game) {
		_army = army;
		_path = path;
		_game = game;
	}

	public void StartAction() {
		_nextStep = Time.time;
	}

	public void UpdateAction() {
		if (Time.time < _nextStep) {
			return;
		}

		_nextStep = Time.time + StepTime;

		var hex = _path[0];
		var town = hex.BasedBy as TownController;
		var enemy = (town && town.GetOwner() != _army.GetOwner() && !town._garrison.IsDead()) ? town._garrison : hex._occupiedBy as ArmyController;

		_path.RemoveAt(0);

		if (enemy) {
			Modals.Open(BattleWindow.Create(_game, _army, enemy, _army.GetHex()));
			_path.Clear();
			return;
		}

		EventController.OnUnitMoved(_army, hex);
		_army.Moves--;

		var place = hex.BasedBy as OwnedObjectController;

		if (_path.Count == 0 && place) {
			place.Visit(_army);
		}
	}

	public bool IsFinished() {
		return _path.Count == 0;
	}

	public ActionState GetState() {
		return _state;
	}

	public void StopAction() {
		_path.Clear();
		_state = ActionState.Stopped;
	}
}
