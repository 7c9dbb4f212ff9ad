/*
 * A base class for hint-opening items that turns a transform's position into canvas reference
 * units relative to an anchor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal {
	public class HintableItem : MonoBehaviour {
		public static Vector2 GetPositionOnCanvas(Transform parent, Vector2 anchor) {			
			var canvas = parent.GetComponentInParent<Canvas>();
			var scaler = canvas.GetComponent<CanvasScaler>();

			var point = RectTransformUtility.PixelAdjustPoint(
				(Vector2) parent.position, parent, canvas
			);

			point = new Vector2(
                point.x / canvas.pixelRect.width,
                point.y / canvas.pixelRect.height
			);

			// For example, (960,540) on a 1920x1080 pixel rect becomes (0.5,0.5), and subtracting
			// the anchor (0.5,0.5) gives (0,0) before scaling by the reference resolution.
			var position = point - anchor;

			position = new Vector2(
				position.x * scaler.referenceResolution.x,
				position.y * scaler.referenceResolution.y
			);

			return position;
		}
	}
}
