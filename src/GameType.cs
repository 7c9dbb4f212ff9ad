/// <summary>
/// Whether a session is single-player play or the editor.
/// </summary>
public enum GameType {
	Singleplayer,
	Editor
}
