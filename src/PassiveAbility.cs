/// <summary>
/// A unit's passive: it acts when its unit hits (OnHit) or is hit (OnHitted) in a battle. A
/// passive uses one of the hooks; the other does nothing.
/// </summary>
public abstract class PassiveAbility {
	public abstract string Name { get; }

	public abstract string GetInfo();

	public virtual void OnHit(BattleUnitController attacker, BattleUnitController target, int damage, DamageType damageType) {
	}

	public virtual void OnHitted(BattleUnitController attacker, BattleUnitController target, int damage, DamageType damageType) {
	}

	/// <summary>
	/// The passive of that name, as the map file lists it.
	/// </summary>
	public static PassiveAbility Create(string name) {
		switch (name) {
			case "Slowing Strike":
				return new SlowingStrike();
			case "Thorns":
				return new Thorns();
		}

		throw new System.ArgumentException("Unknown passive " + name);
	}
}
