/*
 * Static handlers that game code calls when a match ends, a player is defeated, damage lands, a
 * unit moves, ownership changes or a town upgrades, migrates or hires. Each handler turns the
 * event into news, modal windows, scene loads or calls on the objects involved. Damage also runs
 * both units' passives, and a defeat can lead to the game-end check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

class EventController {

    private static CallbackWindow.Callback _backCallback;

    public static void OnGameEnd() {
        SceneManager.LoadScene("mainMenu");
    }

    /// <summary>
    /// Open modals are cleared first so the result window is the only one shown. Only a
    /// singleplayer game won by a non-human shows Defeat; any other case shows the victory window,
    /// and both windows load the main menu when closed.
    /// </summary>
    public static void OnGameEnd(PlayerController winner) {

		CallbackWindow.Callback back = delegate {  
			SceneManager.LoadScene("mainMenu"); 
		};

		Modals.ClearModals();

		if (GameConfiguration._gameType == GameType.Singleplayer && !winner.IsHuman()) {
			Modals.Open(EventWindow.Create("Defeat", "You have been defeated by\n" + winner.GetName() + ".", false, back));
		} else {
			Modals.Open(VictoryWindow.Create(winner, back));
		}

    }

    /// <summary>
    /// Defeats of independents are never announced. Otherwise the resources go to the independents
    /// player, each other human player is told, and outside the editor the game-end check runs.
    /// </summary>
    public static void OnPlayerDefeated(PlayerController defeatedPlayer) {

        if (defeatedPlayer.IsIndependents()) {

            return;
        }

        var playerController = defeatedPlayer.transform.parent.GetComponent<PlayersController>();

        defeatedPlayer.ReleaseResources(playerController._independents);

        for (int i = 0; i < playerController.Count; i++) {

            // The cast gives null for non-human players, so they get no event.
            var player = playerController.Player(i) as HumanPlayer;

            if (player && player != defeatedPlayer) {

                player.AddEvent(EventWindow.Create(
                    "Enemy Defeated.", defeatedPlayer.name + " has been defeated.", false
                ));
            }
        }

        if (GameConfiguration._gameType != GameType.Editor) {

            playerController.CheckGameEnd();
        }

    }

    public static void OnDamage(TargetController attacker, TargetController target, int damage, DamageType damageType) {

        if (target == null || target.IsDead()) {

            return;
        }

        // Zero damage plays a block instead of applying damage; the passives below still run with
        // zero.
        if (damage == 0) {
            
            target.PlayBlock();

        } else {
            
			target.Damage(damage);
        }

		// Passive on hit effects..
		BattleUnitController attackerBattleUnit = attacker != null ? attacker.GetComponent<BattleUnitController>() : null;
		BattleUnitController targetBattleUnit = target.GetComponent<BattleUnitController>();
		// Passives run only when both sides are battle units, so a null attacker skips them.
		// Walking each list from the end keeps the loop valid if a passive removes itself.
		if (attackerBattleUnit != null && targetBattleUnit != null)
		{
			UnitStats attackerStats = attackerBattleUnit._stats;
			for (int i = attackerStats.Passives.Count - 1; i >= 0; i--)
				attackerStats.Passives[i].OnHit(attackerBattleUnit, targetBattleUnit, damage, damageType);

			UnitStats targetStats = targetBattleUnit._stats;
			for (int i = targetStats.Passives.Count - 1; i >= 0; i--)
				targetStats.Passives[i].OnHitted(attackerBattleUnit, targetBattleUnit, damage, damageType);
		}
	}

	public static bool OnUnitMoved(TargetController unit, HexagonController hexagon, bool ignoreMovingOn = false) {

		// Position and visibility are set even when SetField reports no move; visibility follows
		// whether the hexagon's object is active.
		var moved = unit.SetField(hexagon.gameObject, ignoreMovingOn);

		unit.transform.position = hexagon.GetPosition();
		unit.SetVisible(hexagon.gameObject.activeSelf);

		return moved;
	}

    public static void OnOwnerShipChanged(OwnedObjectController obj, PlayerController oldOwner, PlayerController newOwner) {

        // No news when there was no previous owner, when the loser is the independents, or when
        // the owner did not change.
        if (oldOwner == null || oldOwner.IsIndependents() || oldOwner == newOwner) {

            return;
        }

        oldOwner.AddNews(newOwner.name + " captured your " + obj.name + ".", newOwner, obj.transform);
    }

    public static void OnTownUpgrade(TownController town, Town.Construction status) {

        town.GetOwner().AddNews(town.name + " has been upgraded to " + status._title + ".", town.GetOwner(), town.transform);
        town.Upgrade();

        Debug.Log("Player " + town.GetOwner().name + " upgrade city to " + status._title + ". Money left: " + town.GetOwner().GetGold());
    }

    public static void OnTownMigrate(TownController town, Town.Construction status) {

        town.GetOwner().AddNews(town.name + " has migrate to " + town.GetOwner().GetFaction().GetTitle() + ".", town.GetOwner(), town.transform);
        town.Migrate();

        Debug.Log("Player " + town.GetOwner().name + " migrace to " + town.GetOwner().GetFaction().GetTitle());
    }

    public static void OnUnitProduced(TownController town, Town.Unit unit) {

        Debug.Log("Player " + town.GetOwner().name + " has hired " + unit._name + ". Money left: " + town.GetOwner().GetGold());
    }
}
