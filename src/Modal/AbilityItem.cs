/*
 * A clickable ability icon. Create instantiates the prefab in a slot, loads the icon by the
 * ability's name with spaces removed, and shows the lock only when the unlock level is above zero.
 * A click opens the ability's hint at the icon's centre.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal {
	public class AbilityItem : HintableItem {		
		private PassiveAbility _ability;
		public GameObject _lock;
		public Text _lockText;

		private Image _image;

		public static AbilityItem Create(
			Transform slot, 
			PassiveAbility ability,
			int unlockLevel = 0
		) {
			var item = UnityHelper.CreatePrefab(
				"gui/modals/abilityItemPrefab", slot
			).GetComponent<AbilityItem>();

			item._ability = ability;		
			item._image = item.GetComponent<Image>();

			// For example, an ability named "First Strike" loads icons/abilities/FirstStrike.
			var name = ability.Name.Replace(" ", string.Empty);

			item._image.sprite = Resources.Load(
				"icons/abilities/" + name, typeof(Sprite)
			) as Sprite;

			item._lock.SetActive(unlockLevel > 0);
			item._lockText.text = unlockLevel.ToString();

			return item;
		}

		public void OnClick() {	
			var position = GetPositionOnCanvas(transform, new Vector2(0.5f, 0.5f));		

			Modals.Open(HintModal.CreateAbility(_ability, _image.sprite, position));
		}
	}
}
