using System.IO;
using System.Xml;
using UnityEngine;

public class GameConfiguration {

	public static GameType _gameType = GameType.Singleplayer;
	public static GameVersion _gameVersion = GameVersion.Full;

	public static string playerProfile = string.Empty;
	/// <summary>
	/// persistentDataPath is read when the class is first initialised.
	/// </summary>
	public static string configFilePath = Application.persistentDataPath + "/config.dat";

	// map node will be sent from the map editor..
	public static XmlNode _mapNode;

	private static string _productName = "Heroes of Flatlandia";
	private static string _companyName = "MiroTo";
	private static string _packageName = "com.MiroTo.HeroesOfFlatlandia";
	private static string _bundleVersion = "1.0"; //only this should be incremented before submit
	private static int	  _buildNumber = 2; //should not conflict previuos builds. upod updating bundle version you can set it to 0 to avoid conflicts

	#region Methods

	/// <summary>
	/// Writes the profile to disk at once. Exceptions from File.WriteAllText propagate.
	/// </summary>
	public static void SetPlayerProfile(string name) {
		playerProfile = name;
		File.WriteAllText (configFilePath, playerProfile);
	}

	/// <summary>
	/// Runs automatically when the game loads. With no file the profile stays empty.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	public static void LoadPlayerProfile() {
		if (File.Exists (configFilePath)) {
			playerProfile = File.ReadAllText (configFilePath);
		}
	}

	#endregion
}
