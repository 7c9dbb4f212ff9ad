using System.Xml;

/// <summary>
/// Builds ships for its owner (the last army to visit it).
/// </summary>
public class ShipyardController : OwnedObjectController {

	public override void Visit(ArmyController visitor) {
		base.Visit(visitor);

		if (visitor.GetOwner().IsHuman()) {
			Modals.Open(ShipyardWindow.Create(this, visitor.GetOwner()));
		}
	}

	/// <summary>
	/// The ship is an army of the owner on the first free hex beside the shipyard. The window
	/// has taken the gold.
	/// </summary>
	public void PurchaseShip() {
		var game = GetComponentInParent<GameController>();
		var hex = game._map.GetNeighbours(GetHex()).Find(neighbour => !neighbour._occupiedBy && !neighbour.BasedBy);

		var doc = new XmlDocument();
		doc.LoadXml("<ship name=\"Ship\"><unit slot=\"0\" name=\"Ship\" maxLives=\"30\" defense=\"4\" maxMoves=\"8\" /></ship>");
		doc.DocumentElement.SetAttribute("x", hex._x.ToString());
		doc.DocumentElement.SetAttribute("y", hex._y.ToString());

		game.Spawn(doc.DocumentElement, GetOwner());
		game._worldUI.Refresh();
	}
}
