/*
 * Ship purchase modal with a fixed gold price. OnPurchase checks the visitor's gold. If it is
 * short, it flags the shortfall on the resource items; otherwise it pays, buys the ship and
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipyardWindow : ModalWindow 
{
	public Transform _resources;

	private PlayerController _visitor;
	private ShipyardController _shipyard;

	/// <summary>
	/// Gold price, shown by the resource item and charged on purchase.
	/// </summary>
	private int _gold = 100;

	public static ShipyardWindow Create(ShipyardController shipyard, PlayerController visitor)
	{
		ShipyardWindow window = UnityHelper.CreatePrefab("gui/modals/shipyardWindowPrefab").GetComponent<ShipyardWindow>();

		window._visitor = visitor;
		window._shipyard = shipyard;

		PanelItemResource.Create(window._resources, "gold", window._gold);

		return window;
	}

	public void OnPurchase()
	{
		// Example: 80 gold against a price of 100 marks every resource item as insufficient and
		// keeps the window open.
		if(_visitor.GetGold() < _gold)
		{
			foreach(Transform child in _resources)
			{
				PanelItemResource item = child.GetComponent<PanelItemResource>();
				item.InsufficienceResource("gold", _visitor.GetGold());
			}
	
			return;
		}

		_visitor.AddGold(-_gold);
		_shipyard.PurchaseShip();

		Close();
	}

	public void OnClose()
	{
		Close();
	}
};
