using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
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
		Host.Frame();
		Host.Tap(Host.Find("canvas/modals/newTurnWindow(Clone)/continue"));
		return Host.Find("canvas/worldUI").GetComponent<WorldUIController>();
	}
}
