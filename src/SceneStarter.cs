using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scenes are not stored as files: each is built here when the engine loads it.
/// </summary>
public static class SceneStarter
{
	[RuntimeInitializeOnLoadMethod]
	static void HookScenes()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		switch(scene.name)
		{
			case "mainMenu":
				BuildMainMenu();
				break;
		}
	}

	/// <summary>
	/// A canvas with the modals and their input blocker; the profile window leads to the default
	/// map.
	/// </summary>
	static void BuildMainMenu()
	{
		var canvas = new GameObject("canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);

		UnityHelper.CreatePrefab("gui/modalsPrefab", canvas.transform).name = "modals";

		Modals.Open(ProfileWindow.Create(GameConfiguration.playerProfile, delegate(string name)
		{
			GameConfiguration.SetPlayerProfile(name);

			var map = new XmlDocument();
			map.LoadXml((Resources.Load("maps/default") as TextAsset).text);
			Modals.Open(LoadingSceneWindow.Create(map.DocumentElement));
		}));
	}
};
