using UnityEngine;

/// <summary>
/// A unit stack of an army fighting a manual battle.
/// </summary>
public class BattleUnitController : MovingUnitController {
	public UnitStats _stats;
	public ArmyController.ArmyUnit _unit;

	public int GetLives() {
		return _stats._lives;
	}

	public int GetMaxLives() {
		return _stats._maxLives;
	}

	/// <summary>
	/// A stack shoots when its ranged attack is the stronger one.
	/// </summary>
	public DamageType GetDamageType() {
		return _stats._rangedAttack > _stats._meeleAttack ? DamageType.Ranged : DamageType.Melee;
	}

	/// <summary>
	/// The damage of one unit's attack on the target: its attack less the target's defense, at least 1.
	/// </summary>
	public int GetDamage(BattleUnitController target) {
		return Mathf.Max(1, Mathf.Max(_stats._meeleAttack, _stats._rangedAttack) - target._stats._defense);
	}

	public override bool IsDead() {
		return _stats.IsDead();
	}

	/// <summary>
	/// Shows the damage and the units lost over the stack, then plays its hit or death.
	/// </summary>
	public override void Damage(int damage) {
		int deaths = _stats.Damage(damage);

		FX.DamageEffectController.Create(this, damage, deaths, Color.red);
		PlayAnimation(IsDead() ? "Death" : "Hit");
	}

	/// <summary>
	/// A battle stack stays where the battle put it.
	/// </summary>
	protected override Transform GetFolder(PlayerController owner) {
		return transform.parent;
	}
}
