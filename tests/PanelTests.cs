/*
 * Exercises the world UI's panels in the arena: the kingdom list, the army slots, the direction
 * cursor and the game menu. Each test reloads the arena, finds objects by path and acts on them
 * with taps, drags, holds and slides. U, L, S, M and G are path prefixes, and X reads the camera's
 * x so a test can check what the view is centred on. Save opens the menu and taps save slot 1
 * twice.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestSetup;

public class PanelTests
{
	const string U = "canvas/worldUI/", L = U + "kingdom/armyItems/layout/", S = U + "army/slots/slot", M = "canvas/modals/", G = "canvas/gameMenu/";
	static WorldUIController _ui;

	static void Arena() { _ui = TestSetup.Arena(); }

	static GameObject F(string path) { return Host.Find(path); }
	static void Save() { Tap(U + "menu"); Tap(G + "main/save"); Tap(G + "saved/save/slot1"); Tap(G + "saved/save/slot1"); }
	static float X() { return Camera.main.transform.position.x; }

	[Fact]
	public void KingdomPanel()
	{
		Arena();
		Assert.Equal("3", T(L + "army(Clone)/level1"));
		// Read from the material's _progress value, a full move bar is 1.
		Assert.Equal(1, F(L + "army(Clone)/moveBar").GetComponent<Image>().material.GetFloat("_progress"));
		Tap(L + "army(Clone)[1]");
		Assert.Equal("Scouts", _ui.SelectedUnit().name);
		Assert.Equal(_ui.SelectedUnit().transform.position.x, X());
		Assert.Equal("Town of elves", T(L + "town(Clone)/label"));
		Tap(L + "town(Clone)");
		Assert.Null(_ui.SelectedUnit());
		Assert.Equal(_ui.CurrentPlayer()._towns.GetChild(0).position.x, X());
		// A 360-pixel downward drag leaves the list at y 100 rather than following it fully. A
		// 40-pixel upward drag then brings it to 60.
		Host.Drag(130, 540, 130, 900);
		Assert.Equal(100, F(L).transform.localPosition.y);
		Host.Drag(130, 540, 130, 500);
		Assert.Equal(60, F(L).transform.localPosition.y);
	}

	[Fact]
	public void ArmyPanel()
	{
		Arena();
		Tap(L + "army(Clone)");
		var units = ((ArmyController)_ui.SelectedUnit()).GetUnits();
		var archers = units[1];
		// Dropping the unit of slot 1 on the empty slot 3 moves the archers there.
		Host.DragTo(F(S + "1/unit(Clone)"), F(S + "3"));
		Assert.Same(archers, units[3]);
		var slider = F(U + "army/split/1/bar/slider");
		// The slider is moved to 7, then 2, then 7, and only the last value counts: slot 3 gets 7
		// of the 10, and slot 1 keeps 3.
		foreach (var value in new[] { 7, 2, 7 })
			Host.Slide(slider, value);
		Assert.Equal(7, units[3]._desc._count);
		Assert.Equal(3, units[1]._desc._count);
		Tap(U + "army/splitBlocker");
		Assert.Equal("3", T(S + "1/unit(Clone)/count"));
		Assert.Equal("4", T(L + "army(Clone)/level1"));
		// Dropping slot 2's unit on slot 3, which holds the archers, swaps the two, so the archers
		// end in slot 2.
		Host.DragTo(F(S + "2/unit(Clone)"), F(S + "3"));
		Assert.Same(archers, units[2]);
		Tap(S + "0/unit(Clone)");
		Assert.Equal("Ranger", T(M + "unitStatsWindow(Clone)/name"));
		Tap(M + "unitStatsWindow(Clone)/close");
		// A tap opens the stats as a modal window, while a 0.5 s hold shows them inside the army
		// panel and opens no modal.
		Host.Hold(F(S + "2/unit(Clone)"), 0.5f);
		Assert.Equal("Archer", T(U + "army/stats/unitStatsWindow(Clone)/name"));
		Assert.Null(F(M + "unitStatsWindow(Clone)"));
		// A unit item created outside the slots must take a hold without logging an error.
		Host.Hold(global::ArmyPanel.UnitItem.Create(units[0], F(U).transform).gameObject, 0.5f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Directions()
	{
		Arena();
		var cursor = F(U + "directions/cursor").transform;
		Host.Drag(900, 500, 1100, 650);
		var d = Camera.main.WorldToScreenPoint(_ui.CurrentPlayer().GetHeroArmy().transform.position) - cursor.position;
		// After panning, the cursor's z rotation is the screen angle from the cursor to the hero
		// army, checked to 3 decimals.
		Assert.Equal(Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg, cursor.eulerAngles.z, 3);
		Tap(U + "menu");
		Assert.Null(F(U + "directions/cursor"));
		Tap(G);
		// Once the hero army is removed and a frame has run, the cursor stays gone.
		_ui.CurrentPlayer().GetHeroArmy().Remove();
		Host.Frame();
		Assert.Null(F(U + "directions/cursor"));
	}

	[Fact]
	public void GameMenu()
	{
		Arena();
		Tap(U + "menu");
		Assert.NotNull(Camera.main.GetComponent<PostFX.BlurEffect>());
		Tap(G);
		Assert.Null(Camera.main.GetComponent<PostFX.BlurEffect>());
		Save();
		Assert.Equal("Game saved", T(M + "eventWindow(Clone)/title"));
		Assert.True(System.IO.File.Exists(TestSetup.DataPath + "/Singleplayer/slot1.dat"));
		Tap(M + "eventWindow(Clone)/continue");
		// Saving to slot 1 again asks before replacing it; "no" keeps the file.
		Save();
		Assert.Equal("Slot 4: empty", T(G + "saved/save/slot4/text"));
		Assert.Contains("replace", T(M + "yesNoWindow(Clone)/text"));
		Tap(M + "yesNoWindow(Clone)/no");
		Tap(G);
		_ui.CurrentPlayer().AddGold(-100);
		Tap(U + "menu");
		Tap(G + "main/load");
		Assert.StartsWith("Autosave: ", T(G + "saved/load/slot0/text"));
		// Loading slot 1 restores the 300 gold saved before the 100 was taken. worldUI is found
		// again because loading rebuilds the scene.
		Tap(G + "saved/load/slot1");
		Tap(G + "saved/load/slot1");
		Assert.NotNull(F(M + "loadingWindow(Clone)"));
		Host.Run(4);
		Tap(M + "newTurnWindow(Clone)/continue");
		Assert.Equal(300, F(U).GetComponent<WorldUIController>().CurrentPlayer().GetGold());
		Tap(U + "menu");
		Assert.Contains("sounds/Notification", Host.Sounds);
		Tap(G + "main/quit");
		// A tap without Tap's 0.2 s wait counts as a second tap and is ignored, so only one quit
		// question opens.
		Host.Tap(F(G + "main/quit"));
		Assert.Null(F(M + "yesNoWindow(Clone)[1]"));
		Assert.Equal("Do you really want to quit game?", T(M + "yesNoWindow(Clone)/text"));
		Tap(M + "yesNoWindow(Clone)/yes");
		Assert.Equal("mainMenu", Host.Scene);
	}
}
