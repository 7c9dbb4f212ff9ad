/*
 * Drives the arena scene through simulated input. Hex grid coordinates are turned into screen
 * points through the main camera, clicks and presses go to Host, Host.Run advances game time so
 * walks and effects can finish, and results are read back from scene objects by path. Every test
 * starts with Arena(), which resets Host and reloads the scene. _ui is therefore rebuilt for each
 * test, and no state carries over between tests.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestSetup;

public class ArenaTests
{
	/// <summary>
	/// Path prefixes: M holds modal windows and L holds the kingdom panel's army list. A "(Clone)"
	/// name is an instantiated prefab, and a suffix such as "[2]" picks the third sibling with that
	/// name.
	/// </summary>
	const string M = "canvas/modals/", L = "canvas/worldUI/kingdom/armyItems/layout/";
	static WorldUIController _ui;

	static void Arena() { _ui = TestSetup.Arena(); }

	static HexagonController Hex(int x, int y) { return _ui._playground.GetHexAt(x, y); }
	/// <summary>
	/// The implicit Vector3-to-Vector2 conversion drops the depth, which leaves the pixel position.
	/// </summary>
	static Vector2 At(Vector3 p) { return Camera.main.WorldToScreenPoint(p); }

	/// <summary>
	/// Returns the screen point so that a caller can press again at the same spot, as the
	/// long-press test does.
	/// </summary>
	static Vector2 Click(int x, int y)
	{
		var p = At(Hex(x, y).transform.position);
		Host.Click(p.x, p.y);
		return p;
	}

	/// <summary>
	/// The first click selects the army, the second shows the path and the third confirms it. 1.5 s
	/// of game time lets the walk finish, and the unit then standing on the target hex is returned.
	/// </summary>
	static ArmyController Walk(int x, int y, int toX, int toY)
	{
		Click(x, y); Click(toX, toY); Click(toX, toY);
		Host.Run(1.5f);
		return (ArmyController)Hex(toX, toY)._occupiedBy;
	}

	[Fact]
	public void StartShowsTheWholeMap()
	{
		Arena();
		// Collects the screen position of every player and place object. Because \d+ takes no
		// minus sign, an object left of or below the screen drops out of the 12 matches, and the
		// second check bounds each match by the 1920x1080 screen.
		var map = Regex.Matches(Host.Show(), @"world game/(players|places)/.* at (\d+),(\d+)");
		Assert.Equal(12, map.Count);
		Assert.All(map, m => Assert.True(int.Parse(m.Groups[2].Value) < 1920 && int.Parse(m.Groups[3].Value) < 1080));
	}

	[Fact]
	public void ArmiesAreSelectedAndWalk()
	{
		Arena();
		Click(6, 3);
		Assert.Equal("Army of Enemy", T(M + "armyWindow(Clone)/title"));
		Tap(M + "armyWindow(Clone)/close");
		Click(1, 1);
		var ranger = (ArmyController)_ui.SelectedUnit();
		Click(1, 4);
		// The first click on a reachable hex only draws the path, here three markers.
		Assert.Equal(3, Host.Find("path").transform.childCount);
		Click(1, 4);
		// Moves are not spent when the walk is confirmed; they fall from 4 to 2 only once the walk
		// has run.
		Assert.Equal(4, ranger.Moves);
		Host.Run(1);
		Assert.Equal(Hex(1, 4), ranger.GetHex());
		Assert.Equal(2, ranger.Moves);
		// The hex at (2,0) cannot be reached, so the click gives the wrong sound, a cursor and a
		// squeeze of the hex's environment instead of a path.
		Click(2, 0);
		Assert.Contains("sounds/Wrong", Host.Sounds);
		Assert.NotNull(Hex(2, 0).GetComponentInChildren<WrongCursor>());
		Assert.NotNull(Hex(2, 0).GetEnvironment().GetComponent<FX.SqueezeEffect>());
		Click(2, 3);
		Assert.Equal("Scouts", _ui.SelectedUnit().name);
	}

	[Fact]
	public void LongPressAndBlockedClicks()
	{
		Arena();
		var p = Click(6, 0);
		// A 0.4 s hold on a place opens its information window instead of acting as a plain click.
		Host.Press(p.x, p.y);
		Host.Run(0.4f);
		Host.Release(p.x, p.y);
		Assert.Equal("Standing Stones", T(M + "placeWindow(Clone)/title"));
		Assert.StartsWith("Old stones", T(M + "placeWindow(Clone)/text"));
		// While the modal window is open, a click on the world selects nothing.
		Click(1, 1);
		Assert.Null(_ui.SelectedUnit());
		Tap(M + "placeWindow(Clone)/continue");
		_ui.SetPlayer(_ui._game._players.Player(1));
		Click(6, 3);
		Assert.Null(_ui.SelectedUnit());
	}

	[Fact]
	public void DragPansAndPinchZoomsAndTurns()
	{
		Arena();
		// Records the ground point under screen (900,500) before the drag. Afterwards that point
		// must sit under (1100,650) within 0.1 pixel, so the map follows the finger.
		var ground = MapController.GetWorldPosition(Camera.main, new Vector3(900, 500));
		Host.Drag(900, 500, 1100, 650);
		Assert.True((At(ground) - new Vector2(1100, 650)).magnitude < 0.1f);
		// Two touches 320 pixels apart move outward and in opposite vertical directions. The
		// camera must both zoom in (a smaller orthographic size) and turn about its y axis.
		Host.Pinch(new Vector2(800, 540), new Vector2(1120, 540), new Vector2(-9, -30), new Vector2(9, 30));
		Assert.True(Camera.main.orthographicSize < 5.5f && Camera.main.transform.eulerAngles.y > 0);
	}

	[Fact]
	public void BlackMarketSellsForGold()
	{
		const string W = "blackMarketWindow(Clone)/";
		Arena();
		var player = Walk(2, 3, 3, 4).GetOwner();
		Assert.Equal("200", T(M + W + "slot0/price"));
		Tap(M + W + "slot0/item/artifactItem(Clone)");
		Tap(M + "artifactBuy(Clone)/buy");
		// The starting gold is 300: 300 − 200 = 100. A bought slot loses its price label.
		Assert.Equal(100, player.GetGold());
		Assert.Null(Host.Find(M + W + "slot0/price"));
		Tap(M + W + "slot1/item/artifactItem(Clone)");
		Tap(M + "artifactBuy(Clone)/buy");
		// The second item costs more than the 100 left, so the gold is unchanged and the price
		// shows the insufficient-resources effect.
		Assert.Equal(100, player.GetGold());
		Assert.NotNull(Host.Find(M + W + "slot1/price").GetComponent<FX.InsufficientResourcesEffect>());
	}

	[Fact]
	public void ShipyardSellsShips()
	{
		Arena();
		var player = Walk(2, 3, 1, 5).GetOwner();
		// 300 − 250 = 50, shown as "50 / 100", which is too little, so this first purchase does
		// nothing. Adding 50 makes 100, the purchase spends it all and a third army appears.
		player.AddGold(-250);
		Tap(M + "shipyardWindow(Clone)/purchase");
		Assert.Equal("50 / 100", T(M + "shipyardWindow(Clone)/cost/resource(Clone)/amount"));
		player.AddGold(50);
		Tap(M + "shipyardWindow(Clone)/purchase");
		Assert.Equal(0, player.GetGold());
		Assert.Equal(3, player._armies.childCount);
		Assert.NotNull(Host.Find(L + "army(Clone)[2]"));
	}

	[Fact]
	public void VisitsRewardOnce()
	{
		Arena();
		var player = Walk(1, 1, 5, 1).GetOwner();
		Assert.StartsWith("Among the stones", T(M + "explorationWindow(Clone)/text"));
		Tap(M + "explorationWindow(Clone)/continue");
		Assert.Equal("150", T(M + "rewardWindow(Clone)/gold"));
		// 300 + 150. A place that has been explored reports "Nothing" afterwards, so its reward is
		// given once.
		Assert.Equal(450, player.GetGold());
		Assert.Equal("1", T(L + "army(Clone)/level2"));
		Assert.StartsWith("Nothing", ((ExplorablePlaceController)Hex(5, 1).BasedBy).GetInfoText());
		Modals.ClearModals();
		Host.Frame();
		// The second walk is by the scouts of the same player. The treasure adds 200 (450 → 650)
		// and leaves its hex.
		Walk(2, 3, 3, 0);
		Assert.Equal("200", T(M + "treasureWindow(Clone)/gold"));
		Assert.Equal(650, player.GetGold());
		Assert.Null(Hex(3, 0).BasedBy);
	}

	[Fact]
	public void ScrollTeachesASpell()
	{
		Arena();
		var scouts = Walk(2, 3, 5, 5);
		Assert.Equal("Fireball", T(M + "scrollWindow(Clone)/title"));
		Assert.Equal("Fireball", Assert.Single(scouts._spells).Name);
		Assert.Null(Hex(5, 5).BasedBy);
	}

	[Fact]
	public void AWalkEndsWhereItsBattleStarts()
	{
		Arena();
		var scouts = (ArmyController)Hex(2, 3)._occupiedBy;
		// Places the scouts on (6,4) directly, next to the enemy at (7,5). The battle then starts
		// without the scouts leaving (6,4).
		EventController.OnUnitMoved(scouts, Hex(6, 4));
		Walk(6, 4, 7, 5);
		Assert.Equal("Battle agains Enemy.", T(M + "battleWindow(Clone)/title"));
		Assert.Same(Hex(6, 4), scouts.GetHex());
	}

	[Fact]
	public void EndTurnStartsTheNextDay()
	{
		Arena();
		_ui.CurrentPlayer().AddNews("Hello", null, null);
		var autosave = TestSetup.DataPath + "/Singleplayer/autosave.dat";
		// Deleting the autosave first makes the later existence check prove that ending the turn
		// wrote it.
		File.Delete(autosave);
		Tap("canvas/worldUI/endTurn");
		Assert.Equal("Player's turn. Day 2.", T(M + "newTurnWindow(Clone)/title"));
		// Day 1 is Mon, so day 2 shows Tue.
		Assert.Equal("Tue", Host.Find("canvas/worldUI/date/day").GetComponent<Text>().text);
		Assert.True(File.Exists(autosave));
		Tap(M + "newTurnWindow(Clone)/continue");
		Assert.Equal("Hello", T(M + "eventWindow(Clone)/text"));
	}
}
