/// <summary>
/// The end state of an action: Finished or Stopped.
/// </summary>
public enum ActionState {
	Finished,
	Stopped
}
