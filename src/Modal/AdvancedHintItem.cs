/*
 * An icon that holds the title, text and sprite given to Create and opens a hint modal with them
 * on click, placed at the icon's centre.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal {
	public class AdvancedHintItem : HintableItem {
		private string _title;
		private string _info;
		private Image _image;

		public static AdvancedHintItem Create(Transform slot, string title, string info, Sprite sprite) {
			var item = UnityHelper.CreatePrefab("gui/modals/advancedHintItemPrefab", slot).GetComponent<AdvancedHintItem>();			
			item._title = title;
			item._info = info;
			item._image = item.GetComponent<Image>();
			item._image.sprite = sprite;

			return item;
		}

		public void OnClick() {			
			var position = GetPositionOnCanvas(transform, new Vector2(0.5f, 0.5f));	

			Modals.Open(HintModal.Create(_title, _info, _image.sprite, position));
		}
	}
}
