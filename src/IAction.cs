/// <summary>
/// A timed action: started once, then updated until finished or stopped.
/// </summary>
public interface IAction {
	void StartAction();
	void UpdateAction();
	bool IsFinished();
	ActionState GetState();
	void StopAction();
}
