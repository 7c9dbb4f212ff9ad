/*
 * Fills the layout under "armyItems" with one prefab item per army and per town of a player,
 * passing each item the panel's _gui for click handling.
 */
using UnityEngine;
using UnityEngine.UI;
using KingdomPanel;

public class KingdomPanelController : PanelController {
	private Transform _armyItems;
	
	public override void Awake() {
		base.Awake();
		_armyItems = transform.Find("armyItems").Find("layout");
	}

	private void AddArmy(Transform army) {
		var prefab = (GameObject)GameObject.Instantiate(Resources.Load ("gui/kingdomPanel/armyPrefab"));
		var item = prefab.GetComponent<ArmyItemController>();
		item.SetArmy(army, _armyItems, _gui);
	}

	public void RecreateArmies(PlayerController player) {
		// Unity defers Destroy to the end of the frame, so the old items remain children while the
		// new ones are added.
		foreach (Transform child in _armyItems) {
			GameObject.Destroy(child.gameObject);
		}

		foreach(Transform army in player._armies) {
			AddArmy(army);
		}
	}

	/// <summary>
	/// Adds the player's towns after the armies that RecreateArmies made.
	/// </summary>
	public void RecreateTowns(PlayerController player) {
		foreach(Transform town in player._towns) {
			UnityHelper.CreatePrefab("gui/kingdomPanel/townPrefab", _armyItems).GetComponent<TownItemController>().SetTown(town, _gui);
		}
	}
}
