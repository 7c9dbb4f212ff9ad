/*
 * Builds the defeat modal. Create loads the prefab, fills one slot for each unit that lost
 * members, and names the victor. The victory window inherits from this class and reuses SetArmy
 * and GetEnemyArmyName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleDefeatWindow : CallbackWindow
{
	public Transform _slots;

	private ModalWindow _rewardModal;

	public static BattleDefeatWindow Create(ArmyController army, ArmyController enemyArmy)
	{
		BattleDefeatWindow window = CreateModal<BattleDefeatWindow>("battleDefeatWindowPrefab");

		window.SetArmy(army);

		window._mainText.text = "Your army has been defeated by " + GetEnemyArmyName(enemyArmy) + ".";

		return window;
	}

	protected static string GetEnemyArmyName(ArmyController enemyArmy)
	{
		// The as-cast yields null for any army that is not a GarrisonArmy. A garrison is named
		// generically, and any other army uses its owner's name.
		GarrisonArmy garrison = enemyArmy as GarrisonArmy;

		return garrison ? "garrison" : enemyArmy.GetOwner().name;
	}

	/// <summary>
	/// Fills slots in order from the first child, one for each unit with losses, and returns
	/// whether any unit had losses. _slots needs at least as many children as there are such units,
	/// because GetChild throws past the end.
	/// </summary>
	protected bool SetArmy(ArmyController army)
	{
		bool isLosses = false;

		int destSlotId = 0;

		List<ArmyController.ArmyUnit> units = army.GetUnits();

		foreach(ArmyController.ArmyUnit unit in units)
		{
			if(unit == null)
				continue;

			// Example: a unit with 10 before the battle and 7 now gives 3 losses. Units with no
			// losses get no slot.
			int losses = unit._desc.GetLastBattleCount() - unit._desc.GetCount();

			if(losses > 0)
			{
				Transform slot = _slots.GetChild(destSlotId);
				slot.gameObject.SetActive(true);

				Image image = slot.Find("icon").GetComponent<Image>();
				image.sprite = UnityHelper.LoadSprite("icons/units/" + unit._desc.Name);
				// Each icon gets its own copy of the material, so setting _progress affects only
				// this slot. A wiped-out unit gets 0.75 and a survivor gets 0.
				image.material = new Material(image.material);
                image.material.SetFloat("_progress", unit._desc.GetCount() > 0 ? 0f : 0.75f);

                Text text = slot.Find("count").GetComponent<Text>(); 
				text.text = "-" + losses;

				isLosses = true;
					
				destSlotId++;
			}
		}
			
		return isLosses;
	}
};
