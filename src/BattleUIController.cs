using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GameUIController of a manual battle: both armies' living stacks on a small map of its own
/// while the world is put away; they act in turn, the attacker's and the defender's by slot order.
/// Each army's row of slots shows its stacks' counts and the acting stack.
/// </summary>
public class BattleUIController : GameUIController {
	public AttackPreviewInfo _preview;
	public ArmyAdapter _attackerArmy;
	public ArmyAdapter _defenderArmy;
	public Transform _spells;

	private MainInputController _input;
	private ArmyController _attacker;
	private ArmyController _defender;
	private List<BattleUnitController> _stacks = new List<BattleUnitController>();
	private int _turn = -1;

	/// <summary>
	/// Takes the input and the camera from the world UI; the world is put away until the battle ends.
	/// </summary>
	public static BattleUIController Create(GameController game, ArmyController attacker, ArmyController defender) {
		var world = game._worldUI;
		var ui = UnityHelper.CreatePrefab("gui/battleUIPrefab", world.transform.parent).GetComponent<BattleUIController>();

		ui._game = game;
		ui._camera = world._camera;
		ui._pathController = world._pathController;
		ui._attacker = attacker;
		ui._defender = defender;
		ui._input = world.transform.parent.GetComponentInChildren<MainInputController>();
		ui._input.SetUIController(ui);
		ui._playground = new GameObject("battleMap").AddComponent<MapController>();
		ui._playground.Build(4, ArmyController.SlotsCount);
		world.Deactivate();
		game.gameObject.SetActive(false);

		for (int i = 0; i < ArmyController.SlotsCount; i++) {
			foreach (var army in new[] { attacker, defender }) {
				var unit = army.GetUnits()[i];

				if (unit == null) {
					continue;
				}

				unit._desc.KeepBattleCount();

				if (!unit._desc.IsDead()) {
					var stack = UnityHelper.CreatePrefab("world/battleUnitPrefab", ui._playground.transform).GetComponent<BattleUnitController>();

					stack.name = unit._desc.Name;
					stack._unit = unit;
					stack._stats = unit._desc;
					stack.MainAttackAbility = new AttackAbility();
					stack.SetOwner(army.GetOwner());
					stack.PlaceOn(ui._playground.GetHexAt(army == attacker ? 0 : 3, i));
					ui._stacks.Add(stack);
				}
			}
		}

		ui._attackerArmy.SetArmy(attacker, null, true);
		ui._defenderArmy.SetArmy(defender, null, true);
		ui._camera.Move(ui._playground.GetCenter());
		ui.EndTurn();

		return ui;
	}

	public List<HexagonController> EnemyHexes() {
		return _stacks.FindAll(stack => !stack.IsDead() && stack.GetOwner() != _currentPlayer).ConvertAll(stack => stack.GetHex());
	}

	/// <summary>
	/// The next living stack acts: a human's is selected with its attack, and its army's spells are
	/// listed to be chosen instead; a computer's attacks the first enemy stack at once. A side
	/// without living stacks ends the battle.
	/// </summary>
	public override void EndTurn() {
		if (_attacker.IsDead() || _defender.IsDead()) {
			EndBattle();
			return;
		}

		do {
			_turn = (_turn + 1) % _stacks.Count;
		} while (_stacks[_turn].IsDead());

		var active = _stacks[_turn];

		_stacks.ForEach(stack => stack._unit._isActive = stack == active);
		SetPlayer(active.GetOwner());
		SelectUnit(active.gameObject);
		UnityHelper.DestroyChildren(_spells);

		if (!_currentPlayer.IsHuman()) {
			active.MainAttackAbility.DoAction(EnemyHexes()[0].gameObject, this);
		} else {
			foreach (var spell in (active.GetOwner() == _attacker.GetOwner() ? _attacker : _defender)._spells) {
				Modal.SpellItem.Create(_spells, spell, () => OnSelectAbility(spell, active.gameObject));
			}
		}
	}

	/// <summary>
	/// The stacks share their stats with the armies, so the survivors' counts are the armies'.
	/// </summary>
	private void EndBattle() {
		_input.SetUIController(_game._worldUI);
		_game._worldUI.Activate();
		_game.gameObject.SetActive(true);
		_camera.Move(_attacker.transform.position);
		Destroy(_playground.gameObject);
		Destroy(gameObject);

		_game.OnBattleEnd(_attacker, _defender);
		_game._worldUI.Refresh();
	}

	/// <summary>
	/// A target chosen for the attack shows its preview: attacks, damage and kills.
	/// </summary>
	public override void SelectAbilityTarget(HexagonController target) {
		base.SelectAbilityTarget(target);

		if (target && _selectedAbility == _selectedUnit.MainAttackAbility) {
			var unit = (BattleUnitController)_selectedUnit;
			var enemy = (BattleUnitController)target._occupiedBy;

			_preview.Show(enemy, unit._stats._count, unit.GetDamage(enemy), unit.GetDamageType().ToString().ToLower());
		} else {
			_preview.Hide();
		}
	}
}
