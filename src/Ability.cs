using UnityEngine;

/// <summary>
/// An action a unit can choose: the UI asks it to highlight, to take a target (a first click)
/// and to act on it (a second click). The base can target nothing.
/// </summary>
public class Ability {

	public virtual void Highlight(GameUIController ui) {
		ui.HighlightNothing();
	}

	public virtual AbilityReturn SelectTarget(GameObject target, GameUIController ui) {
		return AbilityReturn.None;
	}

	public virtual AbilityReturn DoAction(GameObject target, GameUIController ui) {
		return AbilityReturn.None;
	}
}
