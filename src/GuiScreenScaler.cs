/*
 * On Awake, gives every listed object's IResolutionHandler a 1920-wide size whose height follows
 * the screen's aspect.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuiScreenScaler : MonoBehaviour {
	public List<GameObject> _handlers;

	private void Awake() 
	{
		var scaler = GetComponent<UnityEngine.UI.CanvasScaler>();
		var referenceResolution = scaler.referenceResolution;
		// For example, a 1920x1080 reference on a 2400x1080 screen gives aspect 0.8, so the size
		// is 1920x864.
		var aspect = referenceResolution.x / (referenceResolution.y / Screen.height * Screen.width);
		var newRes = new Vector2(1920, Mathf.RoundToInt(1080 * aspect));

		foreach (var parent in _handlers) {
			var handler = parent.GetComponent<IResolutionHandler>();
			handler.OnChangeResolution(newRes);
		}
	}
}
