/*
 * Scrolls the child named "layout" vertically while dragging. The pointer's offset since the press
 * moves the layout, clamped between _minimum and 100, and a release below zero snaps it back to
 * zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace KingdomPanel {
	public class ItemsGroup : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
		public int _minimum;
		private int _maximum;
		public int _spacing;
		private float _startMousePosition;
		private float _startTransformPosition;
		private Transform _layout;

		private void Start() {
			_layout = transform.Find("layout");
			_maximum = 100;
		}

        public void OnBeginDrag(PointerEventData eventData) {
			_startMousePosition = eventData.position.y;	
			_startTransformPosition = _layout.localPosition.y;
		}

		public void OnDrag(PointerEventData eventData) {
			var delta = _startMousePosition - eventData.position.y;
			// For example, a start height of 50 and a drag down by 30 gives 20, if that lies
			// within the clamp.
			var y = Mathf.Clamp(_startTransformPosition - delta, _minimum, _maximum);
			_layout.localPosition = new Vector3(_layout.localPosition.x, y, _layout.localPosition.z);
		}

	    public void OnEndDrag(PointerEventData eventData) {
			if (_layout.localPosition.y < 0) {
				_layout.localPosition = new Vector3(_layout.localPosition.x, 0, _layout.localPosition.z);
			}
		}		
	}
}
