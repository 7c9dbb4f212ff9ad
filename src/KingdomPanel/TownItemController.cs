/*
 * A kingdom-panel entry for one town. SetTown stores the town and the world UI controller and
 * labels the entry with the faction's name, and a click selects the town.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace KingdomPanel {
	public class TownItemController : MonoBehaviour, IPointerClickHandler {
		private WorldUIController _guiController;
		private TownController _town;
		private Text _label;

		public void SetTown(Transform town, GameUIController ui) {
			_label = transform.Find("label").GetComponent<Text>();
			_town = town.GetComponent<TownController>();
			// This explicit cast throws if the controller is not a WorldUIController.
			_guiController = (WorldUIController)ui;
			transform.localScale = Vector3.one;

			_label.text = "Town of " + _town.GetFaction().GetName();
		}

		public void OnPointerClick(PointerEventData eventData) {		
			_guiController.SelectTown(_town, true);
		}
	}
}
