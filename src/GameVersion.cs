/// <summary>
/// Tells the full game apart from the demo build.
/// </summary>
public enum GameVersion {
	Full,
	Demo
}
