using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// A stack of units of one kind. Lives are per unit: the top unit has _lives left of _maxLives,
/// the others are whole.
/// </summary>
public class UnitStats {
	public string Name { get; protected set; }
	public int Level { get; protected set; }
	public int _count;
	public int _lastBattleCount;
	public int _lives;
	public int _maxLives;
	public int _meeleAttack;
	public int _rangedAttack;
	public int _defense;
	public float _magicResist;
	public int _moves;
	public int _maxMoves;
	public List<PassiveAbility> Passives { get; protected set; }

	/// <summary>
	/// Reads a map element; lives default to maxLives and moves to maxMoves.
	/// </summary>
	public UnitStats(XmlElement node) {
		Name = node.GetAttribute("name");
		Level = GameController.ReadInt(node, "level", 1);
		_count = GameController.ReadInt(node, "count", 1);
		_lastBattleCount = _count;
		_maxLives = GameController.ReadInt(node, "maxLives", 1);
		_lives = GameController.ReadInt(node, "lives", _maxLives);
		_meeleAttack = GameController.ReadInt(node, "attack");
		_rangedAttack = GameController.ReadInt(node, "ranged");
		_defense = GameController.ReadInt(node, "defense");
		_magicResist = GameController.ReadFloat(node, "resist");
		_maxMoves = GameController.ReadInt(node, "maxMoves", 1);
		_moves = GameController.ReadInt(node, "moves", _maxMoves);

		Passives = new List<PassiveAbility>();

		foreach (var passive in node.GetAttribute("passives").Split(',', System.StringSplitOptions.RemoveEmptyEntries)) {
			Passives.Add(PassiveAbility.Create(passive));
		}
	}

	public virtual XmlElement Save(XmlElement parent) {
		var node = parent.OwnerDocument.CreateElement(this is HeroStats ? "hero" : "unit");
		parent.AppendChild(node);

		node.SetAttribute("name", Name);
		node.SetAttribute("level", Level.ToString());
		node.SetAttribute("count", _count.ToString());
		node.SetAttribute("lives", _lives.ToString());
		node.SetAttribute("maxLives", _maxLives.ToString());
		node.SetAttribute("attack", _meeleAttack.ToString());
		node.SetAttribute("ranged", _rangedAttack.ToString());
		node.SetAttribute("defense", _defense.ToString());
		node.SetAttribute("resist", _magicResist.ToString(CultureInfo.InvariantCulture));
		node.SetAttribute("moves", _moves.ToString());
		node.SetAttribute("maxMoves", _maxMoves.ToString());
		node.SetAttribute("passives", string.Join(",", Passives.ConvertAll(passive => passive.Name)));

		return node;
	}

	/// <summary>
	/// A stack of the same kind with count units, whole and with the moves left of this one.
	/// </summary>
	public UnitStats Copy(int count) {
		var copy = (UnitStats)MemberwiseClone();

		copy._count = count;
		copy._lastBattleCount = count;
		copy._lives = _maxLives;
		copy.Passives = new List<PassiveAbility>(Passives);

		return copy;
	}

	public int GetCount() {
		return _count;
	}

	public int GetLastBattleCount() {
		return _lastBattleCount;
	}

	/// <summary>
	/// Called as a battle starts, so the windows after it can show the losses.
	/// </summary>
	public void KeepBattleCount() {
		_lastBattleCount = _count;
	}

	public int GetMoves() {
		return _moves;
	}

	public int GetMaxMoves() {
		return _maxMoves;
	}

	public bool IsDead() {
		return _count <= 0;
	}

	/// <summary>
	/// What the stack weighs in an automatic battle.
	/// </summary>
	public int GetStrength() {
		return _count * (_maxLives + 2 * Mathf.Max(_meeleAttack, _rangedAttack) + _defense);
	}

	/// <summary>
	/// Takes the damage from the stack's lives, top unit first, and returns the units killed:
	/// 3 units of 4 lives hit by 6 leave 2 units, the top one with 2 lives.
	/// </summary>
	public int Damage(int damage) {
		int before = _count;
		int total = (_count - 1) * _maxLives + _lives - damage;

		_count = total > 0 ? (total - 1) / _maxLives + 1 : 0;
		_lives = total > 0 ? total - (_count - 1) * _maxLives : 0;

		return before - _count;
	}
}
