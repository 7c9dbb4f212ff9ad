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
			case "arena":
				BuildArena();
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

	/// <summary>
	/// The camera over the middle of the map, the world from GameConfiguration._mapNode, and the
	/// canvas: the input surface, the world UI with its HUD, the modals on top.
	/// </summary>
	static void BuildArena()
	{
		var camera = new GameObject("camera");
		camera.tag = "MainCamera";
		var cameraController = camera.AddComponent<CameraController>();
		cameraController._mainCamera = camera.AddComponent<Camera>();
		cameraController._mainCamera.orthographicSize = 5.5f;

		var game = new GameObject("game").AddComponent<GameController>();
		camera.transform.position = game._map.GetCenter() + new Vector3(0, 10, 0);

		var canvas = UnityHelper.CreatePrefab("gui/hud/canvasPrefab");
		canvas.name = "canvas";
		UnityHelper.CreatePrefab("gui/modalsPrefab", canvas.transform).name = "modals";

		var ui = canvas.GetComponentInChildren<WorldUIController>();
		canvas.GetComponentInChildren<MainInputController>().SetUIController(ui);
		ui._game = game;
		ui._playground = game._map;
		ui._camera = cameraController;
		ui._pathController = new GameObject("path").AddComponent<PathController>();
		game._worldUI = ui;
	}
};
