using UnityEngine;

/// <summary>
/// The GameUIController of the world map.
/// </summary>
public class WorldUIController : GameUIController {
	public DatePanelController _datePanel;
	public KingdomPanelController _kingdomPanel;
	public ArmyPanelController _armyPanel;
	public DirectionsController _directions;
	public GameMenuController _gameMenu;

	private MoveAbility _move = new MoveAbility();

	/// <summary>
	/// The side with the better VictoryChance wins: the loser's stacks die, and each of the
	/// winner's loses the loser's chance of its units.
	/// </summary>
	public static void AutoResolveBattle(ArmyController attacker, ArmyController defender) {
		float chance = ArmyController.VictoryChance(attacker, defender);
		var winner = chance >= 0.5f ? attacker : defender;

		foreach (var army in new[] { attacker, defender }) {
			foreach (var unit in army.GetUnits()) {
				if (unit != null) {
					unit._desc.KeepBattleCount();
					unit._desc._count -= army == winner ? (int)(unit._desc._count * Mathf.Min(chance, 1 - chance)) : unit._desc._count;
				}
			}
		}
	}

	/// <summary>
	/// Play goes on from the map's round and player.
	/// </summary>
	void Start() {
		_roundNumber = _game._round;
		SetPlayer(_game.FirstPlayer(true));
		NewTurn(_currentPlayer);
	}

	public void Refresh() {
		_datePanel.SetRound(_roundNumber);
		_kingdomPanel.RecreateArmies(_currentPlayer);
		_kingdomPanel.RecreateTowns(_currentPlayer);
	}

	public void OnMenu() {
		_gameMenu.Open();
	}

	public override void ShowUserInterface() {
		base.ShowUserInterface();
		_directions.Show();
	}

	public override void HideUserInterface() {
		base.HideUserInterface();
		_directions.Hide();
	}

	public void SelectTown(TownController town, bool moveCamera) {
		SelectUnit(null);

		if (moveCamera) {
			MoveCamera(town);
		}
	}

	public override void SelectUnit(GameObject selection, bool moveCamera = false) {
		var army = selection ? selection.GetComponent<ArmyController>() : null;

		if (army) {
			army.MainAttackAbility = _move;
		}

		base.SelectUnit(selection, moveCamera);
		_armyPanel.SetArmy(army);

		if (moveCamera) {
			MoveCamera(_selectedUnit);
		}
	}

	/// <summary>
	/// A computer player ends its turn at once. A human's turn is autosaved and opens with the
	/// new turn window, then the events queued for it.
	/// </summary>
	public override void NewTurn(PlayerController playing) {
		if (!playing.IsHuman()) {
			EndTurn();
			return;
		}

		var folder = Application.persistentDataPath + "/" + GameConfiguration._gameType + "/";
		UnityHelper.PrepareFolder(folder);
		_game.SaveGame(folder + "autosave.dat");

		Refresh();
		ShowUserInterface();
		Modals.Open(NewTurnWindow.Create(this, delegate {
			foreach (var window in ((HumanPlayer)playing).TakeEvents()) {
				Modals.Open(window);
			}
		}));
	}

	protected override void ClickEnemyUnit(GameObjectController gOC) {
		Modals.Open(ArmyPropertyWindow.Create((ArmyController)gOC));
	}
}
