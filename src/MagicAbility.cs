using System.Xml;
using UnityEngine;

/// <summary>
/// A damage spell of a circle of magic, kept by an army and read from a map "spell" element.
/// </summary>
public class MagicAbility : Ability {
	public enum Circle { Magic, Light, Dark }

	public string Name { get; private set; }
	public int ManaCost { get; private set; }
	public Circle _circle;
	public int _damage;

	public MagicAbility(XmlElement node) {
		Name = node.GetAttribute("name");
		ManaCost = GameController.ReadInt(node, "mana");
		_circle = node.GetAttribute("circle").ToEnum<Circle>();
		_damage = GameController.ReadInt(node, "damage");
	}

	public XmlElement Save(XmlElement parent) {
		var node = parent.OwnerDocument.CreateElement("spell");
		parent.AppendChild(node);

		node.SetAttribute("name", Name);
		node.SetAttribute("mana", ManaCost.ToString());
		node.SetAttribute("circle", _circle.ToString());
		node.SetAttribute("damage", _damage.ToString());

		return node;
	}

	public string GetInfo() {
		return _circle + " spell. Deals " + _damage + " damage to an enemy stack.";
	}

	public override AbilityReturn SelectTarget(GameObject target, GameUIController ui) {
		throw new System.NotImplementedException();
	}

	public override AbilityReturn DoAction(GameObject target, GameUIController ui) {
		throw new System.NotImplementedException();
	}
}
