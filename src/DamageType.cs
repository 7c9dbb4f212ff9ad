/// <summary>
/// How damage is dealt; a battle stack's attack is Melee or Ranged.
/// </summary>
public enum DamageType {
	Melee,
	Ranged,
	Magic
}
