/// <summary>
/// Highlight kinds of a hex; a hex may carry several at once.
/// </summary>
[System.Flags]
public enum SelectionFlag {
	None = 0,
	Range = 1,
	Path = 2,
	Target = 4
}
