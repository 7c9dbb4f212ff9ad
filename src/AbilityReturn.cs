/// <summary>
/// Ability outcomes: None by default, Success on a valid target, CanDeselect after acting.
/// </summary>
public enum AbilityReturn {
	None,
	Success,
	CanDeselect
}
