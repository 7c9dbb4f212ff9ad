/// <summary>
/// A delegate that takes nothing and returns nothing, for code to call later.
/// </summary>
public delegate void Callback();
