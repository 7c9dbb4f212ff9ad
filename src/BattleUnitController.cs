using UnityEngine;

/// <summary>
/// A unit stack of an army fighting a manual battle.
/// </summary>
public class BattleUnitController : MovingUnitController {
	public UnitStats _stats;

	public int GetLives() {
		return _stats._lives;
	}

	public int GetMaxLives() {
		return _stats._maxLives;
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
