using UnityEngine;

/// <summary>
/// A battle stack's main ability: a first click on an enemy stack previews the attack, a second
/// makes it (each unit of the stack attacks once) and ends the stack's turn.
/// </summary>
public class AttackAbility : Ability {

	public override void Highlight(GameUIController ui) {
		ui._playground.HighlightHexes(((BattleUIController)ui).EnemyHexes(), SelectionFlag.Target);
	}

	public override AbilityReturn SelectTarget(GameObject target, GameUIController ui) {
		return ((BattleUIController)ui).EnemyHexes().Contains(target.GetComponent<HexagonController>()) ? AbilityReturn.Success : AbilityReturn.None;
	}

	public override AbilityReturn DoAction(GameObject target, GameUIController ui) {
		var unit = (BattleUnitController)ui.SelectedUnit();
		var enemy = GetTarget(target);

		EventController.OnDamage(unit, enemy, unit._stats._count * unit.GetDamage(enemy), unit.GetDamageType());

		if (unit.GetDamageType() == DamageType.Melee) {
			FX.Effect.Create(enemy, "slash", "effect");
		}

		ui.EndTurn();
		return AbilityReturn.CanDeselect;
	}

	protected static BattleUnitController GetTarget(GameObject target) {
		return (BattleUnitController)target.GetComponent<HexagonController>()._occupiedBy;
	}
}
