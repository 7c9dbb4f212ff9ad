/*
 * Opens arena battles directly through BattleWindow.Create, always at hex (1,2), and reads the
 * windows and the battle field that follow. Choose taps a battle-window button and then runs one
 * second so the result can play out. Stack and Click reach a unit on row 0 of the battle field by
 * its column. Army(p, i) is the i-th army under player p; in these tests player 2 holds the
 * independents.
 */
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestSetup;

public class BattleTests
{
	const string M = "canvas/modals/", B = "canvas/battleUI(Clone)", V = M + "victoryWindow(Clone)/";
	static GameController _game;

	static ArmyController Army(int player, int i = 0)
	{
		return _game._players.Player(player)._armies.GetChild(i).GetComponent<ArmyController>();
	}

	static void Arena() { _game = TestSetup.Arena()._game; }

	static void Fight(ArmyController attacker, ArmyController defender, string button)
	{
		// The hex passed here is where the attacker ends up, as the retreat check below shows.
		Modals.Open(BattleWindow.Create(_game, attacker, defender, _game._map.GetHexAt(1, 2)));
		if (button != null)
			Choose(button);
	}

	static void Choose(string button)
	{
		Tap(M + "battleWindow(Clone)/" + button);
		Host.Run(1);
	}

	/// <summary>
	/// The battle UI's own grid. Only row 0 is used, and the occupant of column x is cast to a
	/// battle unit.
	/// </summary>
	static BattleUnitController Stack(int x) { return (BattleUnitController)Host.Find(B).GetComponent<BattleUIController>()._playground.GetHexAt(x, 0)._occupiedBy; }

	static void Click(int x)
	{
		var p = Camera.main.WorldToScreenPoint(Stack(x).transform.position);
		Host.Click(p.x, p.y);
	}

	[Fact]
	public void WindowRetreatsOrResolves()
	{
		Arena();
		var ranger = Army(0);
		Fight(ranger, Army(2), null);
		Assert.Equal("Battle agains Independents.", T(M + "battleWindow(Clone)/title"));
		Assert.NotNull(Host.Find(M + "battleWindow(Clone)/army/slot0/unit(Clone)"));
		Choose("retreat");
		// After a retreat the ranger still stands on the battle hex, and the independents survive.
		Assert.Same(ranger, _game._map.GetHexAt(1, 2)._occupiedBy);

		Fight(ranger, Army(2), "automatic");
		Assert.Equal(0, _game._players._independents._armies.childCount);
		// The automatic fight removes every independent army and leaves the ranger's second unit
		// with 8.
		Assert.Equal(8, ranger.GetUnits()[1]._desc.GetCount());
	}

	[Fact]
	public void WindowsRewardAndCapturesFollow()
	{
		Arena();
		var ranger = Army(0);
		Fight(ranger, Army(1), "automatic");
		Assert.Equal("You have won agains Enemy.", T(V + "title"));
		Assert.Equal("-4", T(V + "losses/slot0/count"));
		Assert.Equal("160", T(V + "experience/value"));
		Assert.NotNull(Host.Find(M + "levelUpWindow(Clone)"));
		Assert.Equal(380, _game._players.Player(0).GetGold());

		var town = _game._players.Player(1)._towns.GetChild(0).GetComponent<TownController>();
		// Cuts the second army's first unit to 2 so that it loses to the garrison. The defeat must
		// remove that army, leaving player 0 with 1 army, and log no error.
		Army(0, 1).GetUnits()[0]._desc._count = 2;
		_game._worldUI.SelectUnit(Army(0, 1).gameObject);
		Fight(Army(0, 1), town._garrison, "automatic");
		Assert.Equal("Your army has been defeated by garrison.", T(M + "defeatWindow(Clone)/title"));
		Assert.Equal(1, _game._players.Player(0)._armies.childCount);
		Assert.Empty(Host.Errors);

		// Taking player 1's town with the ranger defeats player 1 and ends the game. The victory
		// text announces the win, no level-up window appears, and an input blocker covers the
		// screen.
		Fight(ranger, town._garrison, "automatic");
		Assert.Same(_game._players.Player(0), town.GetOwner());
		Assert.True(_game._players.Player(1).IsDefeated());
		Assert.Equal("Player has won the game.", T(V + "text"));
		Assert.Null(Host.Find(M + "levelUpWindow(Clone)"));
		Assert.NotNull(Host.Find(M + "inputBlocker"));
	}

	[Fact]
	public void ManualBattleTakesTurns()
	{
		Arena();
		var ranger = Army(0);
		Fight(ranger, Army(2), "manual");
		// While a manual battle runs, the world UI is gone from the canvas.
		Assert.Null(Host.Find("canvas/worldUI"));
		Assert.True(ranger.GetUnits()[0]._isActive);

		// The first click on an enemy stack shows the damage preview; the second click on it
		// attacks.
		Click(3);
		Assert.Equal("1x4", T(B + "/preview/layout/damage"));
		Click(3);
		Assert.Equal(1, Stack(3).GetLives());
		Assert.NotNull(Stack(0).GetComponentInChildren<FX.SlashEffect>());
		// After the attack, the turn passes to the ranger's next unit.
		Assert.True(ranger.GetUnits()[1]._isActive);

		Click(3);
		Assert.Equal("10x2", T(B + "/preview/layout/damage"));
		Assert.Equal("4", T(B + "/preview/layout/kills/count"));
		// Host.Find gives nothing once the battle UI is gone, so the loop attacks stack 3 until
		// the battle ends.
		while (Host.Find(B))
			Click(3);
		Assert.NotNull(Host.Find(V + "title"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PassivesSlowAndAnswer()
	{
		Arena();
		// The enemy hero gets Thorns. After one attack, the attacking stack is reduced to 8 and
		// slowed, and its moves drop to 4.
		Army(1).GetHero().Passives.Add(new Thorns());
		Fight(Army(0, 1), Army(1), "manual");
		Click(3);
		Click(3);
		Assert.Equal(8, Stack(0)._stats._count);
		Assert.NotNull(Stack(0).GetComponentInChildren<FX.SlowEnchantment>());
		Assert.Equal(4, Stack(0)._stats.GetMoves());
	}

	[Fact]
	public void SpellHitsTheChosenStack()
	{
		Arena();
		var doc = new XmlDocument();
		// A spell built from XML: Fireball of the Magic circle, costing 5 mana and dealing 12
		// damage.
		doc.LoadXml("<spell name='Fireball' circle='Magic' mana='5' damage='12' />");
		Army(0)._spells.Add(new MagicAbility(doc.DocumentElement));
		Fight(Army(0), Army(2), "manual");
		Assert.Equal("6", T(B + "/defender/slot0/unit(Clone)/count"));
		Tap(B + "/spells/spellItem(Clone)");
		// Aiming at the caster's own stack shows the wrong cursor. The first click on an enemy
		// shows the target cursor, and the second casts, taking the defender from 6 to 4.
		Click(0);
		Assert.NotNull(Stack(0).GetHex().GetComponentInChildren<WrongCursor>());
		Click(3);
		Assert.NotNull(Stack(3).GetHex().GetComponentInChildren<TargetCursor>());
		Click(3);
		Assert.Equal("4", T(B + "/defender/slot0/unit(Clone)/count"));
		Assert.NotNull(Stack(3).GetComponentInChildren<ParticleSystem>());
		Assert.Equal("burn", Stack(3).GetRenderer().material.name);
		Host.Frame();
		Assert.Equal(8, Regex.Matches(Host.Show(), "/trail at").Count);
		// Removes the stack's renderer and then enchants it. After 1.5 s the material enchantment
		// must be gone without an error, so an enchantment must cope with a stack that has no
		// renderer.
		Object.Destroy(Stack(0).GetRenderer());
		Host.Frame();
		FX.Enchantment.Create(Stack(0), "burn");
		Host.Run(1.5f);
		Assert.Null(Stack(0).GetComponentInChildren<FX.MaterialEnchantment>());
		Assert.Empty(Host.Errors);
	}
}
