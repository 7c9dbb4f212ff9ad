using UnityEngine;

/// <summary>
/// A hit that lands slows the target: the slow enchantment and one move less.
/// </summary>
public class SlowingStrike : PassiveAbility {
	public override string Name {
		get { return "Slowing Strike"; }
	}

	public override string GetInfo() {
		return "A hit that lands slows the target: it loses one move.";
	}

	public override void OnHit(BattleUnitController attacker, BattleUnitController target, int damage, DamageType damageType) {
		if (damage > 0 && !target.IsDead()) {
			FX.Enchantment.Create(target, "slow");
			target._stats._moves = Mathf.Max(0, target._stats._moves - 1);
		}
	}
}
