using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

/// <summary>
/// An army on the map: unit stacks in fixed slots (an empty slot is null), the artifacts and
/// spells it carries.
/// </summary>
public class ArmyController : MovingUnitController {
	public const int SlotsCount = 6;

	public class ArmyUnit {
		public UnitStats _desc;
		public bool _isActive;
	}

	private List<ArmyUnit> _units = new List<ArmyUnit>(new ArmyUnit[SlotsCount]);
	public List<Artifact> _artifacts = new List<Artifact>();
	public List<MagicAbility> _spells = new List<MagicAbility>();

	public List<ArmyUnit> GetUnits() {
		return _units;
	}

	public void SetUnit(int slot, UnitStats unit) {
		_units[slot] = (unit != null) ? new ArmyUnit { _desc = unit } : null;
	}

	public HeroStats GetHero() {
		return _units.Where(unit => unit != null).Select(unit => unit._desc).OfType<HeroStats>().FirstOrDefault();
	}

	/// <summary>
	/// The hero, or else the first stack.
	/// </summary>
	public UnitStats GetMainUnit() {
		return GetHero() ?? _units.First(unit => unit != null)._desc;
	}

	/// <summary>
	/// The living stacks that match.
	/// </summary>
	public int GetUnitsCount(System.Predicate<ArmyUnit> predicate) {
		return _units.Count(unit => unit != null && !unit._desc.IsDead() && predicate(unit));
	}

	/// <summary>
	/// Moves left this turn: the army goes as far as its slowest living stack; with none, 0.
	/// </summary>
	public int Moves {
		get { return LivingUnits().Select(unit => unit.GetMoves()).DefaultIfEmpty().Min(); }
		set { LivingUnits().ForEach(unit => unit._moves = value); }
	}

	public int GetMaxMoves() {
		return LivingUnits().Select(unit => unit.GetMaxMoves()).DefaultIfEmpty().Min();
	}

	public void RefillMoves() {
		LivingUnits().ForEach(unit => unit._moves = unit.GetMaxMoves());
	}

	private List<UnitStats> LivingUnits() {
		return _units.Where(unit => unit != null && !unit._desc.IsDead()).Select(unit => unit._desc).ToList();
	}

	/// <summary>
	/// Moves size units from slot from to slot to; a negative size moves them back. An empty
	/// target gets a stack of the same kind, and a target left with none is emptied.
	/// </summary>
	public void SplitUnits(int to, int from, int size) {
		var source = _units[from]._desc;

		if (_units[to] == null) {
			SetUnit(to, source.Copy(0));
		}

		_units[to]._desc._count += size;
		source._count -= size;

		if (_units[to]._desc._count == 0) {
			_units[to] = null;
		}
	}

	/// <summary>
	/// Moves a stack onto another slot; a stack there trades places with it.
	/// </summary>
	public void MoveUnit(int from, int to) {
		SwapUnits(from, to);
	}

	public void SwapUnits(int first, int second) {
		var unit = _units[first];

		_units[first] = _units[second];
		_units[second] = unit;
	}

	/// <summary>
	/// The gold goes to the owner, an artifact to the army.
	/// </summary>
	public void AddReward(Reward reward) {
		GetOwner().AddGold(reward.GetGold());

		if (reward.GetArtifact() != null) {
			_artifacts.Add(reward.GetArtifact());
		}
	}

	/// <summary>
	/// The chance of a to beat b, from the two armies' strength: 0.5 for equal armies.
	/// </summary>
	public static float VictoryChance(ArmyController a, ArmyController b) {
		float strengthA = a.LivingUnits().Sum(unit => unit.GetStrength());
		float strengthB = b.LivingUnits().Sum(unit => unit.GetStrength());

		return strengthA / (strengthA + strengthB);
	}

	public override bool IsDead() {
		return LivingUnits().Count == 0;
	}

	/// <summary>
	/// The first living stack takes the damage.
	/// </summary>
	public override void Damage(int damage) {
		LivingUnits()[0].Damage(damage);
	}

	protected override Transform GetFolder(PlayerController owner) {
		return owner._armies;
	}

	public override void Load(XmlElement node, GameController game) {
		base.Load(node, game);
		LoadUnits(node);
	}

	public override XmlElement Save(XmlElement parent) {
		var node = base.Save(parent);
		SaveUnits(node);
		return node;
	}

	/// <summary>
	/// Stacks are "unit" and "hero" elements with their slot; then "artifact" and "spell".
	/// </summary>
	public void LoadUnits(XmlElement node) {
		foreach (XmlElement unit in node.SelectNodes("unit|hero")) {
			SetUnit(GameController.ReadInt(unit, "slot"), unit.Name == "hero" ? new HeroStats(unit) : new UnitStats(unit));
		}

		foreach (XmlElement artifact in node.SelectNodes("artifact")) {
			_artifacts.Add(new Artifact(artifact));
		}

		foreach (XmlElement spell in node.SelectNodes("spell")) {
			_spells.Add(new MagicAbility(spell));
		}
	}

	public void SaveUnits(XmlElement node) {
		for (int i = 0; i < SlotsCount; i++) {
			if (_units[i] != null) {
				_units[i]._desc.Save(node).SetAttribute("slot", i.ToString());
			}
		}

		foreach (var artifact in _artifacts) {
			artifact.Save(node);
		}

		foreach (var spell in _spells) {
			spell.Save(node);
		}
	}
}
