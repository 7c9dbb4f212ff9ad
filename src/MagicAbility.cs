using System.Xml;
using UnityEngine;

/// <summary>
/// A damage spell of a circle of magic, kept by an army and read from a map "spell" element; it
/// targets an enemy battle stack as the attack does.
/// </summary>
public class MagicAbility : AttackAbility {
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

	/// <summary>
	/// Magic damage less the target's magic resist, its effect and a burn on the target; the
	/// caster's turn ends.
	/// </summary>
	public override AbilityReturn DoAction(GameObject target, GameUIController ui) {
		var enemy = GetTarget(target);

		EventController.OnDamage(ui.SelectedUnit(), enemy, (int)(_damage * (1 - enemy._stats._magicResist)), DamageType.Magic);
		FX.Effect.Create(enemy, "spell", "effect").Destroy();
		FX.Enchantment.Create(enemy, "burn");

		ui.EndTurn();
		return AbilityReturn.CanDeselect;
	}
}
