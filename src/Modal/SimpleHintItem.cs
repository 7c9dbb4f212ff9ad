/*
 * On a pointer click, opens a simple hint with _hintText, placed at the item's centre.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Modal {
	public class SimpleHintItem : HintableItem, IPointerClickHandler {
		public string _hintText;

		public void OnPointerClick(PointerEventData pointerEventData) {
			var position = GetPositionOnCanvas(transform, new Vector2(0.5f, 0.5f));

			Modals.Open(SimpleHint.Create(_hintText, position, 0));
		}
	}
}
