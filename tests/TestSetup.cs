using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	/// <summary>
	/// Saved files go to a temporary folder, set before the game first reads persistentDataPath; then the
	/// game's start-up statics run as the player runs them.
	/// </summary>
	[ModuleInitializer]
	public static void Init()
	{
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
		Host.Output = line => { };
		Host.Boot(typeof(GameConfiguration).Assembly);
	}

	/// <summary>
	/// The arena on the default map, its first new-turn window closed; returns the world UI.
	/// </summary>
	public static WorldUIController Arena()
	{
		Host.Reset();
		GameConfiguration._mapNode = null;
		Host.LoadScene("arena");
		Tap("canvas/modals/newTurnWindow(Clone)/continue");
		return Host.Find("canvas/worldUI").GetComponent<WorldUIController>();
	}

	public static string T(string path) { return Host.Find(path).GetComponent<Text>().text; }

	/// <summary>
	/// Taps the object at the path a moment after the last tap, as a person does: a button takes
	/// no second tap within 0.2 s.
	/// </summary>
	public static void Tap(string path)
	{
		Host.Run(0.2f);
		Host.Tap(Host.Find(path));
	}
}
