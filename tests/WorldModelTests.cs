/*
 * Builds fresh game worlds and checks the model side: saving and reloading, turn order, defeat,
 * ownership news, damage, army slots and hero levels. World resets the host, creates the modals
 * prefab kept in _modals for window checks, clears the configured map node and adds a
 * GameController. The save test instead sets _mapNode to saved XML after World and before adding
 * its own controller, which then loads that world. Army fetches an army by child index from a
 * player, and BattleUnit builds a battle unit prefab whose stats are parsed from XML.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class WorldModelTests
{
	/// <summary>
	/// Replaced on every World call, so window checks search the modals of the latest world.
	/// </summary>
	static Modals _modals;

	static GameController World()
	{
		Host.Reset();
		_modals = UnityHelper.CreatePrefab("gui/modalsPrefab").GetComponent<Modals>();
		// Cleared so a controller added afterwards does not load a map left by an earlier test.
		GameConfiguration._mapNode = null;
		return new GameObject("game").AddComponent<GameController>();
	}

	static XmlElement Xml(string text)
	{
		var doc = new XmlDocument();
		doc.LoadXml(text);
		return doc.DocumentElement;
	}

	/// <summary>
	/// The index follows the child order under the player's _armies transform.
	/// </summary>
	static ArmyController Army(PlayerController player, int i)
	{
		return player._armies.GetChild(i).GetComponent<ArmyController>();
	}

	static BattleUnitController BattleUnit(string unit)
	{
		var battleUnit = UnityHelper.CreatePrefab("world/battleUnitPrefab").GetComponent<BattleUnitController>();
		battleUnit._stats = new UnitStats(Xml(unit));
		return battleUnit;
	}

	[Fact]
	public void SavedGameLoadsBackToTheSameWorld()
	{
		var game = World();
		var human = game._players.Player(0);
		var army = Army(human, 0);
		// Gold reads 325 after the reload, so the human starts this world with 300.
		human.AddGold(25);
		army.GetHero()._experience = 40;
		// Moves 4 units from slot 1 into the empty slot 3; slot 1 then holds 6, so it started with
		// 10.
		army.SplitUnits(3, 1, 4);
		game._round = 3;
		var first = Path.Combine(TestSetup.DataPath, "first.dat");
		game.SaveGame(first);

		// A second World gives a fresh host and modals before the next controller reads the saved
		// XML.
		World();
		GameConfiguration._mapNode = Xml(File.ReadAllText(first));
		var loaded = new GameObject("game").AddComponent<GameController>();
		var second = Path.Combine(TestSetup.DataPath, "second.dat");
		loaded.SaveGame(second);

		// Saving the reloaded world must reproduce the first file's text exactly.
		Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
		var loadedArmy = Army(loaded._players.Player(0), 0);
		Assert.Equal(325, loaded._players.Player(0).GetGold());
		Assert.Equal(40, loadedArmy.GetHero()._experience);
		Assert.Equal(4, loadedArmy.GetUnits()[3]._desc.GetCount());
		Assert.Equal(6, loadedArmy.GetUnits()[1]._desc.GetCount());
		Assert.Equal(3, loaded._round);
		Assert.Equal(6, loaded._places.childCount);
	}

	[Fact]
	public void TurnsGoOverPlayingPlayersAndWrapToANewRound()
	{
		var game = World();
		var human = game._players.Player(0);
		var computer = game._players.Player(1);
		var ui = new GameObject("ui").AddComponent<GameUIController>();
		ui._game = game;
		// FirstPlayer(true) is the human here: one EndTurn passes to the computer and a second
		// wraps back to the human.
		ui.SetPlayer(game.FirstPlayer(true));

		ui.EndTurn();
		Assert.Same(computer, ui.CurrentPlayer());
		Assert.Equal(1, ui.GetRound());
		ui.EndTurn();
		Assert.Same(human, ui.CurrentPlayer());
		// Wrapping to the first player again counts a new round.
		Assert.Equal(2, ui.GetRound());

		// After the computer hands its resources to the independents, NextPlayer from the human
		// returns the human, skipping the computer.
		computer.ReleaseResources(game._players._independents);
		Assert.Same(human, game.NextPlayer(human));
	}

	[Fact]
	public void ADefeatedPlayerLosesAllAndTheLastOneWins()
	{
		var game = World();
		var human = (HumanPlayer)game._players.Player(0);
		var independents = game._players._independents;
		// The computer's armies and town pass to the independents, leaving them 2 armies and 1
		// town, and the human gets exactly one event.
		EventController.OnPlayerDefeated(game._players.Player(1));

		Assert.Equal(2, independents._armies.childCount);
		Assert.Equal(1, independents._towns.childCount);
		Assert.Equal("Enemy Defeated.", Assert.Single(human.TakeEvents())._mainText.text);
		// Continuing from the victory window returns to the main menu within one second and logs
		// no errors.
		TestSetup.Tap("modals(Clone)/victoryWindow(Clone)/continue");
		Host.Run(1);
		Assert.Equal("mainMenu", Host.Scene);
		Assert.Empty(Host.Errors);

		game = World();
		// A defeated human sees a Defeat event window in the modals.
		EventController.OnPlayerDefeated(game._players.Player(0));
		Assert.Equal("Defeat", _modals.GetComponentInChildren<EventWindow>()._mainText.text);

		game = World();
		// In the editor game type no modal window appears on defeat; the type is set back before
		// asserting.
		GameConfiguration._gameType = GameType.Editor;
		EventController.OnPlayerDefeated(game._players.Player(1));
		GameConfiguration._gameType = GameType.Singleplayer;
		Assert.Null(_modals.GetComponentInChildren<ModalWindow>());
	}

	[Fact]
	public void CapturesAndTownChangesBringNews()
	{
		var game = World();
		var human = (HumanPlayer)game._players.Player(0);
		var computer = game._players.Player(1);
		var town = human._towns.GetChild(0).GetComponent<TownController>();
		var necropolis = computer._towns.GetChild(0).GetComponent<TownController>();

		// Passing these places and armies to the human raises no event and writes no log.
		game._places.GetComponentInChildren<BlackMarketController>().SetOwner(human);
		Army(game._players._independents, 0).SetOwner(human);
		town.SetOwner(human);
		Assert.Empty(human.TakeEvents());
		Assert.Empty(Host.Logs);
		// The upgrade message names the construction title, and the town level becomes 2.
		EventController.OnTownUpgrade(town, new Town.Construction { _title = "Citadel" });
		Assert.Equal("Sunpeak has been upgraded to Citadel.", ((EventWindow)Assert.Single(human.TakeEvents()))._text.text);
		Assert.Equal(2, town.GetLevel());

		town.SetOwner(computer);
		Assert.Equal("Enemy captured your Sunpeak.", ((EventWindow)Assert.Single(human.TakeEvents()))._text.text);
		necropolis.SetOwner(human);
		// The human capturing a computer town is written to the log.
		Assert.Contains("Enemy: Player captured your Necropolis.", Host.Logs);

		// Migration with null changes the town's faction to elves; across the capture, migration
		// and hire the human gets one event, and the hire is logged with 300 gold left.
		EventController.OnTownMigrate(necropolis, null);
		EventController.OnUnitProduced(necropolis, new Town.Unit { _name = "Archer" });
		Assert.Single(human.TakeEvents());
		Assert.Equal("elves", necropolis.GetFaction().GetName());
		Assert.Contains("Player Player has hired Archer. Money left: 300", Host.Logs);
	}

	[Fact]
	public void DamageTakesLivesAndRunsPassives()
	{
		Host.Reset();
		var attacker = BattleUnit("<unit count='5' maxLives='3' passives='Slowing Strike' />");
		var target = BattleUnit("<unit count='3' maxLives='4' maxMoves='4' passives='Thorns' />");

		// Zero damage plays Block after a frame and removes no unit.
		EventController.OnDamage(attacker, target, 0, DamageType.Melee);
		Host.Frame();
		Assert.True(target._model.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Block"));
		Assert.Equal(3, target._stats._count);
		Assert.Empty(Host.Errors);

		// 3 units of 4 lives take 6: one dies, leaving 2 with the top one at 2 lives; Slowing
		// Strike cuts moves from 4 to 3, and Thorns costs the attacker 1 of its 3 lives.
		EventController.OnDamage(attacker, target, 6, DamageType.Melee);
		Assert.Equal(2, target._stats._count);
		Assert.Equal(2, target.GetLives());
		Assert.NotNull(target.GetComponentInChildren<FX.SlowEnchantment>());
		Assert.Equal(3, target._stats.GetMoves());
		Assert.Equal(2, attacker.GetLives());

		// With no attacker, 4 damage kills the top unit at 2 lives and leaves 2 lives on the next,
		// so 1 remains; no Thorns or slowing applies.
		EventController.OnDamage(null, target, 4, DamageType.Melee);
		Assert.Equal(1, target._stats._count);
		Assert.Equal(2, attacker.GetLives());
		Assert.Equal(3, target._stats.GetMoves());
	}

	[Fact]
	public void ArmiesKeepSlotsMovesAndSplits()
	{
		var game = World();
		var human = game._players.Player(0);
		var army = Army(human, 0);
		var scouts = Army(human, 1);
		var wolves = Army(game._players._independents, 0);

		// Empty slots appear as null entries, so the list always has SlotsCount items.
		Assert.Equal(ArmyController.SlotsCount, army.GetUnits().Count);
		Assert.Null(army.GetUnits()[3]);
		Assert.Equal(3, army.GetUnitsCount(unit => unit._desc.Level == 1));

		army.Moves = 0;
		// The move to the next player after the computer restores the human army's moves to 5.
		game.NextPlayer(game._players.Player(1));
		Assert.Equal(5, army.Moves);

		// From 10 in slot 1, moving 3 then -1 leaves 8 and 2; moving -2 empties slot 3, which
		// becomes null.
		army.SplitUnits(3, 1, 3);
		army.SplitUnits(3, 1, -1);
		Assert.Equal(8, army.GetUnits()[1]._desc.GetCount());
		Assert.Equal(2, army.GetUnits()[3]._desc.GetCount());
		army.SplitUnits(3, 1, -2);
		Assert.Null(army.GetUnits()[3]);

		float chance = ArmyController.VictoryChance(scouts, wolves);
		scouts.GetUnits()[0]._desc._count += 10;
		// Adding 10 units to the scouts' first slot must raise their chance against the wolves.
		Assert.True(ArmyController.VictoryChance(scouts, wolves) > chance);
	}

	[Fact]
	public void AHeroLevelsUpAndAHumanOwnerSeesIt()
	{
		var game = World();
		var human = game._players.Player(0);
		var hero = Army(human, 0).GetHero();
		// 120 experience reaches level 2 with 20 left, and max lives rise to 22, the +2 the
		// level-up window shows.
		hero.AddExperience(120, human);

		Assert.Equal(2, hero.Level);
		Assert.Equal(20, hero._experience);
		Assert.Equal(22, hero._maxLives);
		var window = _modals.GetComponentInChildren<LevelUpWindow>();
		Assert.Equal("Ranger promotes to level II.", window._mainText.text);
		Assert.Equal("+2", window._lives.text);
		Assert.Equal("Slowing Strike", window._abilityName.text);

		var computer = game._players.Player(1);
		var enemyHero = Army(computer, 0).GetHero();
		// The computer hero reaches level 3 and gains Thorns, and afterwards the modals container
		// holds two children.
		enemyHero.AddExperience(150, computer);
		Assert.Equal(3, enemyHero.Level);
		Assert.Contains(enemyHero.Passives, passive => passive.Name == "Thorns");
		Assert.Equal(2, _modals.transform.childCount);
	}
}
