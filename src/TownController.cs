using System.Xml;
using UnityEngine;

/// <summary>
/// A town of a faction, with a construction level and a garrison (its "unit" and "hero"
/// children in the map file).
/// </summary>
public class TownController : OwnedObjectController {
	public GarrisonArmy _garrison;

	private Faction _faction;
	private int _level;

	public Faction GetFaction() {
		return _faction;
	}

	public int GetLevel() {
		return _level;
	}

	public void Upgrade() {
		_level++;
	}

	/// <summary>
	/// The town takes its owner's faction.
	/// </summary>
	public void Migrate() {
		_faction = GetOwner().GetFaction();
	}

	protected override Transform GetFolder(PlayerController owner) {
		return owner._towns;
	}

	public override void Load(XmlElement node, GameController game) {
		base.Load(node, game);

		_faction = new Faction(node.GetAttribute("faction"));
		_level = GameController.ReadInt(node, "level", 1);
		_garrison.LoadUnits(node);
	}

	public override XmlElement Save(XmlElement parent) {
		var node = base.Save(parent);

		node.SetAttribute("faction", _faction.GetName());
		node.SetAttribute("level", _level.ToString());
		_garrison.SaveUnits(node);

		return node;
	}
}
