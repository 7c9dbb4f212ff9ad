using UnityEngine;

/// <summary>
/// A melee attacker takes a quarter of its damage back, at least 1. The damage back has no
/// attacker, so no passive answers it.
/// </summary>
public class Thorns : PassiveAbility {
	public override string Name {
		get { return "Thorns"; }
	}

	public override string GetInfo() {
		return "A melee attacker takes a quarter of its damage back.";
	}

	public override void OnHitted(BattleUnitController attacker, BattleUnitController target, int damage, DamageType damageType) {
		if (damage > 0 && damageType == DamageType.Melee) {
			EventController.OnDamage(null, attacker, Mathf.Max(1, damage / 4), damageType);
		}
	}
}
