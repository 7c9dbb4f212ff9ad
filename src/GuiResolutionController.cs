/*
 * Resizes its own RectTransform, which the transform must be, to the given resolution.
 */
using UnityEngine;

public interface IResolutionHandler {
	void OnChangeResolution(Vector2 resolution);
}

public class GuiResolutionController : MonoBehaviour, IResolutionHandler {
	public void OnChangeResolution(Vector2 resolution) {
		var rect = transform as RectTransform;
		
		rect.sizeDelta = resolution;
	}
}
