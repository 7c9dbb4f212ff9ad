/*
 * Drives the main menu's modal window layer through the Host test harness and checks what appears
 * under the modals container after taps, frames and timed runs. Most tests start from Canvas,
 * which loads the menu, clears modals and runs briefly before windows are opened or objects are
 * parented. Windows are found by their clone names under M, and their texts are read through the
 * statically imported T and Tap helpers. The constructor calls Host.Reset before each fact.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestSetup;

public class WindowTests
{
	/// <summary>
	/// Path prefix of the modals container; window lookups in this class append a clone name such
	/// as eventWindow(Clone) to it.
	/// </summary>
	const string M = "canvas/modals/";

	public WindowTests() { Host.Reset(); }

	/// <summary>
	/// Loads the menu, removes any modals present, and runs 0.2 seconds before returning the canvas
	/// transform that tests attach new objects to.
	/// </summary>
	static Transform Canvas()
	{
		Host.LoadScene("mainMenu");
		Modals.ClearModals();
		Host.Run(0.2f);
		return Host.Find("canvas").transform;
	}

	/// <summary>
	/// Parses an XML snippet and returns its root element, the input the model constructors below
	/// take.
	/// </summary>
	static XmlElement X(string xml)
	{
		var doc = new XmlDocument();
		doc.LoadXml(xml);
		return doc.DocumentElement;
	}

	[Fact]
	public void BlockerSitsUnderTopWindowAndBreaksOnlyBreakableOnes()
	{
		Canvas();
		Modals.Open(EventWindow.Create("A", "a"));
		Modals.Open(EventWindow.Create("B", "b", true));
		var blocker = Host.Find(M + "inputBlocker");
		// With A at index 0 and B on top, index 1 puts the blocker between them, covering
		// everything but the top window.
		Assert.Equal(1, blocker.transform.GetSiblingIndex());
		Host.Tap(blocker);
		Assert.Equal("A", T(M + "eventWindow(Clone)/title"));
		Assert.Equal(0, blocker.transform.GetSiblingIndex());
		// A was created without the third argument, so a second tap leaves it open.
		Host.Tap(blocker);
		Assert.Equal("A", T(M + "eventWindow(Clone)/title"));
		Modals.Open(EventWindow.Create("D", "d"));
		Modals.ClearModals();
		Host.Frame();
		Assert.False(Modals.IsThereAnyModal());
		Modals.Open(EventWindow.Create("C", "c", true));
		// Closing the last breakable window also removes the blocker itself, as the final null
		// check expects.
		Host.Tap(blocker);
		Assert.Null(Host.Find(M + "eventWindow(Clone)"));
		Assert.Null(Host.Find(M + "inputBlocker"));
	}

	[Fact]
	public void WindowsRunOnlyTheChosenCallbackOnce()
	{
		Canvas();
		int calls = 0;
		// The callback each row's button should run adds 1 and the other choice adds 10, so a
		// wrong or repeated call moves the total off 3.
		var windows = new (ModalWindow window, string button)[] {
			(EventWindow.Create("Storm", "Rain falls.", false, () => calls++), "eventWindow(Clone)/continue"),
			(YesNoWindow.Create("Quit?", () => calls++, () => calls += 10, "Quit game"), "yesNoWindow(Clone)/yes"),
			(YesNoWindow.Create("Quit?", () => calls += 10, () => calls++, "Quit game"), "yesNoWindow(Clone)/no"),
		};
		foreach (var w in windows)
		{
			Modals.Open(w.window);
			Tap(M + w.button);
			// Each button is expected to close its window as well as run its callback.
			Assert.False(Modals.IsThereAnyModal());
		}
		Assert.Equal(3, calls);
	}

	[Fact]
	public void ProfileWindowSavesTheNameAndLoadingWindowRunsItsTexts()
	{
		// An empty profile makes the menu open the profile window; Canvas is not used because its
		// ClearModals would remove it.
		GameConfiguration.playerProfile = "";
		Host.LoadScene("mainMenu");
		Host.Frame();
		const string w = M + "profileWindow(Clone)/";
		Assert.False(Host.Find(w + "continue").GetComponent<Button>().interactable);
		Host.TypeText(Host.Find(w + "name"), "Bob");
		Assert.True(Host.Find(w + "continue").GetComponent<Button>().interactable);
		Tap(w + "continue");
		// The typed name becomes the whole content of the config file.
		Assert.Equal("Bob", File.ReadAllText(GameConfiguration.configFilePath));
		Assert.Null(Host.Find(M + "profileWindow(Clone)"));

		var texts = new List<string>();
		// Samples the loading text once per frame, recording it only when it changes, for at most
		// 150 frames or until the scene leaves the menu, so the expected list fixes both the texts
		// and their order.
		for (int i = 0; i < 150 && Host.Scene == "mainMenu"; i++, Host.Frame())
			if (texts.LastOrDefault() != T(M + "loadingWindow(Clone)/text"))
				texts.Add(T(M + "loadingWindow(Clone)/text"));
		Assert.Equal(new[] { "Loading game.", "Forming landscape", "Planting trees", "Building cities", "Spreading out resources" }, texts);
		Assert.Equal("arena", Host.Scene);
	}

	[Fact]
	public void HintItemsOpenTheirHintsWhereTheyAre()
	{
		var canvas = Canvas();
		var slot = new GameObject("slot").transform;
		slot.SetParent(canvas);
		// Hints opened from items in this slot are expected to settle at local position (200, 100)
		// after their 0.3 second animation.
		slot.position = new Vector3(1160, 640, 0);
		var artifact = new Artifact(X("<artifact name='ring' title='Ring' info='Shiny.' price='10'/>"));
		var spell = new MagicAbility(X("<spell name='Fireball' mana='7' circle='Magic' damage='5'/>"));
		int bought = 0;

		// Each row pairs an item with the hint prefab it opens and one field with its expected
		// text; AdvancedHintItem reuses the ability hint.
		var items = new (MonoBehaviour item, string hint, string title, string field, string value)[] {
			(Modal.AbilityItem.Create(slot, PassiveAbility.Create("Thorns")), "abilityHint(Clone)", "Thorns", "info", PassiveAbility.Create("Thorns").GetInfo()),
			(Modal.ArtifactItem.Create(slot, artifact), "artifactHint(Clone)", "Ring", "info", "Shiny."),
			(Modal.SpellItem.Create(slot, spell), "spellHint(Clone)", "Fireball", "mana", "7"),
			(Modal.AdvancedHintItem.Create(slot, "Mine", "Gold.", null), "abilityHint(Clone)", "Mine", "info", "Gold."),
		};
		foreach (var i in items)
		{
			Host.Tap(i.item.gameObject);
			var hint = Host.Find(M + i.hint);
			Assert.Equal(i.title, T(M + i.hint + "/title"));
			Assert.Equal(i.value, T(M + i.hint + "/" + i.field));
			// Hints start scaled below 1 and reach full size during the run.
			Assert.True(hint.transform.localScale.x < 1);
			Host.Run(0.3f);
			Assert.Equal((200f, 100f), (System.MathF.Round(hint.transform.localPosition.x), System.MathF.Round(hint.transform.localPosition.y)));
			Assert.Equal(1, hint.transform.localScale.x);
			// Tapping the blocker closes the hint, so the next item starts with no modal open.
			Host.Tap(Host.Find(M + "inputBlocker"));
			Assert.Null(Host.Find(M + i.hint));
		}

		// With a price and callback, the artifact item opens a buy window showing that price
		// instead of a hint.
		Host.Tap(Modal.ArtifactItem.Create(slot, artifact, 120, () => bought++).gameObject);
		Assert.Equal("120", T(M + "artifactBuy(Clone)/price"));
		Host.Tap(Host.Find(M + "artifactBuy(Clone)/buy"));
		Assert.Equal(1, bought);
		Assert.Null(Host.Find(M + "artifactBuy(Clone)"));

		// With 1f as its last argument, the simple hint is expected to be gone after 1.2 seconds,
		// having played the notification sound.
		Modals.Open(Modal.SimpleHint.Create("Hello", Vector2.zero, 1f));
		Assert.Equal("Hello", T(M + "simpleHint(Clone)/background/text"));
		Host.Run(1.2f);
		Assert.Null(Host.Find(M + "simpleHint(Clone)"));
		Assert.Contains("sounds/Notification", Host.Sounds);
	}

	[Fact]
	public void ExtendedButtonIgnoresQuickClicksAndIsLockedInDemo()
	{
		var canvas = Canvas();
		var go = new GameObject("button");
		go.transform.SetParent(canvas);
		var button = go.AddComponent<ExtendedButton>();
		button._track = AudioManager.Track.Event;
		int clicks = 0;
		button.onClick.AddListener(() => clicks++);

		// Each tap follows a 0.3 second wait except the second, which comes at once and is
		// dropped, so a quick double tap counts once.
		Host.Run(0.3f);
		Host.Tap(go);
		Host.Tap(go);
		Assert.Equal(1, clicks);
		Host.Run(0.3f);
		Host.Tap(go);
		Assert.Equal(2, clicks);
		button.interactable = false;
		Host.Run(0.3f);
		Host.Tap(go);
		Assert.Equal(2, clicks);
		// Only the two accepted clicks play the button's Event track sound; the dropped and
		// disabled taps are silent.
		Assert.Equal(2, Host.Sounds.Count(s => s == "sounds/Event"));

		button.interactable = true;
		// A button marked full-version only swallows the click in the demo and shows a simple hint
		// instead.
		button._requireFullVersion = true;
		GameConfiguration._gameVersion = GameVersion.Demo;
		try
		{
			Host.Run(0.3f);
			Host.Tap(go);
			Assert.Equal(2, clicks);
			Assert.Equal("Not available in demo version.", T(M + "simpleHint(Clone)/background/text"));
		}
		finally
		{
			// Restores the full version even if an assertion fails, so later tests do not run as
			// the demo.
			GameConfiguration._gameVersion = GameVersion.Full;
		}
	}

	[Fact]
	public void UnitStatsWindowShowsTheStack()
	{
		Canvas();
		var unit = new UnitStats(X("<unit name='Archer' count='12' maxLives='5' lives='3' attack='2' ranged='4' defense='1' resist='0.25' maxMoves='3' moves='2' passives='Thorns,Slowing Strike'/>"));
		Modals.Open(UnitStatsWindow.Create(unit, null, true));
		const string w = M + "unitStatsWindow(Clone)/";
		// Lives and moves show current / max, attack appends the ranged value, resist 0.25 shows
		// as 25%, and passives are joined by a comma and a space.
		Assert.Equal(new[] { "Archer", "12", "3 / 5", "2 / 4 ranged", "1", "25%", "2 / 3", "Thorns, Slowing Strike" },
			new[] { "name", "count/value", "lives/value", "attack/value", "defense/value", "resist/value", "moves/value", "passives/value" }.Select(p => T(w + p)));
		Tap(w + "close");
		Assert.False(Modals.IsThereAnyModal());
	}
}
