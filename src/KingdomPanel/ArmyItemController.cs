/*
 * A kingdom-panel row for one army. SetArmy binds the row to the army, shows the main unit's icon
 * and unit counts per level, and gives the move bar its own copy of the material. Update feeds
 * that material the ratio of Moves to GetMaxMoves, and a click selects the army through the world
 * UI controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace KingdomPanel {
	public class ArmyItemController : MonoBehaviour, IPointerClickHandler {
		private Image _image;
		private ArmyController _army;
		private Material _moveBarMaterial;
		public Text _level1;
		public Text _level2;
		public Text _level3;
		public Image _levelIcon1;
		public Image _levelIcon2;
		public Image _levelIcon3;
		private WorldUIController _guiController;

		public void SetArmy(Transform army, Transform parent, GameUIController ui) {
			_army = army.GetComponent<ArmyController>();
			_image = transform.Find("unit").GetComponent<Image>();
			// This explicit cast throws if the controller is not a WorldUIController.
			_guiController = (WorldUIController)ui;
			
			transform.SetParent(parent);			
			transform.localScale = Vector3.one;
			var mainUnit = _army.GetMainUnit();
			SetIcon(mainUnit.Name);
			var moveBar = transform.Find("moveBar").GetComponent<Image>();
			// The copy keeps each row's progress separate from other bars that share the material,
			// and OnDestroy destroys it.
			_moveBarMaterial = new Material(moveBar.material);
			moveBar.material = _moveBarMaterial;
			SetLevel(_army.GetUnitsCount(unit => unit._desc.Level == 1), _level1, _levelIcon1);
			SetLevel(_army.GetUnitsCount(unit => unit._desc.Level == 2), _level2, _levelIcon2);
			SetLevel(_army.GetUnitsCount(unit => unit._desc.Level == 3), _level3, _levelIcon3);
		}

		private void SetIcon(string type) {
			_image.sprite = Resources.Load("icons/units/" + type, typeof(Sprite)) as Sprite;
		}

		/// <summary>
		/// A count of zero shows empty text and a grey icon; for example, 3 level-2 units show "3"
		/// with a white icon.
		/// </summary>
		private void SetLevel(int count, Text text, Image icon) {
			var skip = count == 0;
			text.text = (skip) ? string.Empty : count.ToString();
			icon.color = (skip) ? Color.gray : Color.white;
		}

		public void OnPointerClick(PointerEventData eventData) {		
			_guiController.SelectUnit(_army.gameObject, true);
		}

		public void OnDestroy() {
			Destroy(_moveBarMaterial);
		}

		public void Update() {
			if (_moveBarMaterial) {
				// The float cast avoids integer division, so 2 of 4 moves gives 0.5 rather than 0.
				_moveBarMaterial.SetFloat("_progress", (float)_army.Moves / _army.GetMaxMoves());
			}
		}
	}
};
