/*
 * Shows a modal listing an army's units under a title naming the army's owner; Create fills it and
 * OnClose closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmyPropertyWindow : ModalWindow
{
	public ArmyAdapter _adapter;

	public static ArmyPropertyWindow Create(ArmyController army)
	{
		ArmyPropertyWindow window = CreateModal<ArmyPropertyWindow>("armyPropertyWindowPrefab");

		window._mainText.text = "Army of " + army.GetOwner().name;
		window._adapter.SetArmy(army, null, false);

		return window;
	}

	public void OnClose()
	{
		Close();
	}
}
