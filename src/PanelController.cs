using UnityEngine;

/// <summary>
/// A HUD panel that knows the GameUIController it sits under.
/// </summary>
public class PanelController : MonoBehaviour {
	protected GameUIController _gui;

	public virtual void Awake() {
		_gui = GetComponentInParent<GameUIController>();
	}
}
