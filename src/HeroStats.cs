using System.Xml;
using UnityEngine;

/// <summary>
/// A unit stack of one hero that gains experience; each level takes 100 times the current level.
/// </summary>
public class HeroStats : UnitStats {
	public int _experience;

	public HeroStats(XmlElement node) : base(node) {
		_experience = GameController.ReadInt(node, "experience");
	}

	public override XmlElement Save(XmlElement parent) {
		var node = base.Save(parent);
		node.SetAttribute("experience", _experience.ToString());
		return node;
	}

	public int GetNextLevelExperience() {
		return 100 * Level;
	}

	/// <summary>
	/// Each level reached adds its bonus; a human owner sees a LevelUpWindow for it.
	/// </summary>
	public void AddExperience(int experience, PlayerController owner) {
		_experience += experience;

		while (_experience >= GetNextLevelExperience()) {
			_experience -= GetNextLevelExperience();
			Level++;

			var bonus = new LevelBonus(this);

			_maxLives += bonus.Lives;
			_lives += bonus.Lives;
			_meeleAttack += bonus.MeeleAttack;
			_rangedAttack += bonus.RangedAttack;
			_defense += bonus.Defense;
			_magicResist += bonus.MagicResist;
			Passives.AddRange(bonus.GetPassives());

			if (owner.IsHuman()) {
				Modals.Open(LevelUpWindow.Create(this, bonus));
			}
		}
	}
}
