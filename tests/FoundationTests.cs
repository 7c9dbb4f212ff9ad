/*
 * Tests game pieces one at a time, without loading a scene. They cover faction parsing, enum
 * stepping, the saved profile, the date panel, screen scaling, the action stack and the squeeze
 * effect. xUnit builds a new instance for each test, so the constructor resets Host before each
 * one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FoundationTests
{
	public FoundationTests() { Host.Reset(); }

	[Fact]
	public void FactionNamesTitlesCirclesAndTowns()
	{
		// Faction names are matched regardless of case. An unknown name or null gives NEUTRAL
		// instead of an error.
		Assert.Equal(Faction.Enum.ELVES, new Faction("eLVes").Get());
		Assert.Equal(Faction.Enum.NEUTRAL, new Faction("dwarves").Get());
		Assert.Equal(Faction.Enum.NEUTRAL, new Faction(null).Get());
		Assert.Equal("Undead", new Faction("UNDEAD").GetTitle());
		Assert.Equal(MagicAbility.Circle.Dark, new Faction("undead").GetSpellCircle());
		Assert.Equal(MagicAbility.Circle.Light, new Faction("elves").GetSpellCircle());
		Assert.Equal(MagicAbility.Circle.Magic, new Faction("orcs").GetSpellCircle());
		Assert.Equal("Necropolis", Faction.GetTownNames(Faction.Enum.UNDEAD)[0]);
		Assert.Equal(5, Faction.GetTownNames(Faction.Enum.ELVES).Count);
		Assert.Empty(Faction.GetTownNames(Faction.Enum.HUMANS));
	}

	[Fact]
	public void EnumStepsAndParsing()
	{
		Assert.Equal(Faction.Enum.ELVES, Faction.Enum.HUMANS.Next());
		Assert.Equal(Faction.Enum.NEUTRAL, Faction.Enum.UNDEAD.Next());
		Assert.True(Faction.Enum.ORCS.HasNext());
		Assert.False(Faction.Enum.UNDEAD.HasNext());
		Assert.Equal(Faction.Enum.ORCS, "orcs".ToEnum<Faction.Enum>());
		// ToEnum, unlike the Faction constructor, throws on an unknown name.
		Assert.Throws<ArgumentException>(() => "dwarves".ToEnum<Faction.Enum>());
	}

	[Fact]
	public void PlayerProfileIsSavedAndReadBackAtStart()
	{
		GameConfiguration.SetPlayerProfile("Anna");
		// The configuration file lies in the temporary folder that TestSetup routes
		// persistentDataPath to.
		Assert.Equal(Path.Combine(TestSetup.DataPath, "config.dat"), Path.GetFullPath(GameConfiguration.configFilePath));
		// Clearing the value in memory makes the load prove that "Anna" comes back from the file.
		GameConfiguration.playerProfile = string.Empty;
		GameConfiguration.LoadPlayerProfile();
		Assert.Equal("Anna", GameConfiguration.playerProfile);
	}

	[Fact]
	public void DatePanelShowsWeekdayAndDay()
	{
		var panel = new GameObject("date").AddComponent<DatePanelController>();
		panel._day = new GameObject("day").AddComponent<Text>();
		panel._date = new GameObject("date").AddComponent<Text>();
		// Round 1 is Mon 1 and round 7 is Sun, so the weekday follows the round, starting from
		// Monday.
		panel.SetRound(1);
		Assert.Equal("Mon 1", panel._day.text + " " + panel._date.text);
		panel.SetRound(7);
		Assert.Equal("Sun", panel._day.text);
	}

	[Fact]
	public void ScreenScalerResizesEveryHandler()
	{
		// A 1920x1200 screen against a 1080-high reference. Every handler is expected to be sized
		// to the full 1920x1200.
		Screen.height = 1200;
		var canvas = new GameObject("canvas");
		// The canvas stays inactive until the handlers are set, so the scaler first runs on
		// activation with its list complete.
		canvas.SetActive(false);
		canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
		var modals = new GameObject("modals").AddComponent<Modals>();
		modals._inputBlocker = new GameObject("blocker");
		var input = new GameObject("input").AddComponent<MainInputController>();
		var ui = new GameObject("ui").AddComponent<GameUIController>();
		canvas.AddComponent<GuiScreenScaler>()._handlers = new List<GameObject> { modals.gameObject, input.gameObject, ui.gameObject };
		canvas.SetActive(true);
		var size = new Vector2(1920, 1200);
		Assert.Equal(size, modals.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(size, modals._inputBlocker.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(size, input.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(size, ui.GetComponent<RectTransform>().sizeDelta);
	}

	/// <summary>
	/// A test action that logs each call and counts down its updates; it finishes once the count
	/// reaches 0.
	/// </summary>
	class Step : IAction
	{
		public List<string> log;
		public string name;
		public int updatesLeft;
		public void StartAction() { log.Add(name + " start"); }
		public void UpdateAction() { log.Add(name + " update"); updatesLeft--; }
		public bool IsFinished() { return updatesLeft <= 0; }
		public ActionState GetState() { return default(ActionState); }
		public void StopAction() { log.Add(name + " stop"); }
	}

	[Fact]
	public void ActionStackRunsTheTopActionFirst()
	{
		var log = new List<string>();
		var ui = new GameObject("ui").AddComponent<GameUIController>();
		ui.SetAction(new Step { log = log, name = "walk", updatesLeft = 2 }, s => log.Add("walk done"));
		// The second action goes on top and starts at once, and the walk is not stopped. The first
		// Update runs only fight: one update ends it, so it is stopped and its callback fires. The
		// second Update reaches walk.
		ui.SetAction(new Step { log = log, name = "fight", updatesLeft = 1 }, s => log.Add("fight done"));
		ui.Update();
		ui.Update();
		Assert.Equal(new[] { "walk start", "fight start", "fight update", "fight stop", "fight done", "walk update" }, log);
		log.Clear();
		// An action that is finished from the start is stopped and reported inside SetAction, with
		// no Update. Walk is still pending, so an action is still in progress.
		ui.SetAction(new Step { log = log, name = "instant", updatesLeft = 0 }, s => log.Add("instant done"));
		Assert.Equal(new[] { "instant start", "instant stop", "instant done" }, log);
		Assert.True(ui.IsActionInProgress());
		log.Clear();
		ui.SetAction(new Step { log = log, name = "cast", updatesLeft = 5 }, s => log.Add("cast done"));
		// StopAction stops the top action and then the one below, without calling either callback,
		// which leaves nothing in progress.
		ui.StopAction();
		Assert.Equal(new[] { "cast start", "cast stop", "walk stop" }, log);
		Assert.False(ui.IsActionInProgress());
	}

	[Fact]
	public void SqueezeSquashesForAFifthOfASecondThenRestores()
	{
		var tree = new GameObject("tree");
		tree.transform.localScale = new Vector3(2, 2, 2);
		var squeeze = FX.IntervalEffect.Create<FX.SqueezeEffect>(tree);
		Host.Run(0.1f);
		// At 0.1 s the scale of 2 is squashed: y is under 1.2 and x is over 2.2.
		Assert.True(tree.transform.localScale.y < 1.2f && tree.transform.localScale.x > 2.2f);
		// Creating the effect again on the same object returns the running one instead of adding a
		// second.
		Assert.Same(squeeze, FX.IntervalEffect.Create<FX.SqueezeEffect>(tree));
		// At 0.25 s in all, past the fifth of a second, the effect is removed and the scale is
		// back to 2.
		Host.Run(0.15f);
		Assert.Null(tree.GetComponent<FX.SqueezeEffect>());
		Assert.Equal(new Vector3(2, 2, 2), tree.transform.localScale);
	}
}
