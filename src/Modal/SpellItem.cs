/*
 * A spell icon. Create instantiates the prefab under a parent, stores the spell and an optional
 * click callback, and loads the sprite from icons/spells by the spell's name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal {
	public class SpellItem : HintableItem {
		private MagicAbility _spell;
		private Image _image;
		private Callback _clickCallback;

		public static SpellItem Create(Transform parent, MagicAbility spell, Callback clickCallback = null) {
			var item = UnityHelper.CreatePrefab(
				"gui/modals/spellItemPrefab", parent
			).GetComponent<SpellItem>();

			item._spell = spell;		
			item._clickCallback = clickCallback;
			item._image = item.GetComponent<Image>();

			// If no sprite exists at that path, the "as Sprite" cast yields null and the Image is
			// left without a sprite.
			item._image.sprite = Resources.Load(
				"icons/spells/" + spell.Name, typeof(Sprite)
			) as Sprite;

			return item;
		}

		public void OnClick() {	
			// With a click callback the tap chooses the spell; otherwise it opens the spell's hint.
			if (_clickCallback != null) {
				_clickCallback();
				return;
			}

			var position = GetPositionOnCanvas(transform, new Vector2(0.5f, 0.5f));

			Modals.Open(SpellHint.Create(_spell, _image.sprite, position));
		}
	}
}
