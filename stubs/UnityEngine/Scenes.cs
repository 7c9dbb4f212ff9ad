// Plain stand-in of the Unity engine for running the game's scripts here: scenes, time, input, application.
using System;
using System.IO;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// The scene changes at the end of the current frame: every object of the old one is destroyed.
		/// </summary>
		public static void LoadScene(string sceneName) { Host._pendingScene = sceneName; }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var operation = new AsyncOperation { _scene = sceneName };
			Host._loads.Add(operation);
			return operation;
		}

		internal static void RaiseLoaded(string sceneName)
		{
			if (sceneLoaded != null)
				sceneLoaded(new Scene { name = sceneName }, LoadSceneMode.Single);
		}
	}
}

namespace UnityEngine
{
	/// <summary>
	/// Progress rises over frames and stops at 0.9 until allowSceneActivation is set.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string _scene;
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		internal static Touch[] _touches = new Touch[0];
		internal static KeyCode _keyUp;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch GetTouch(int index) { return _touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && key == _keyUp; }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Application
	{
		/// <summary>
		/// A folder under the user's home, or the one UNITY_PERSISTENT_DATA_PATH names.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "hexgame");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host._logs.Add(message == null ? "Null" : message.ToString()); }
	}
}
