using System.Collections.Generic;

/// <summary>
/// What a hero gains on reaching its level: lives, attack of the kinds it has, defense, magic
/// resist, and a passive at levels 2 and 3.
/// </summary>
public class LevelBonus {
	public int Lives { get; private set; }
	public int MeeleAttack { get; private set; }
	public int RangedAttack { get; private set; }
	public int Defense { get; private set; }
	public float MagicResist { get; private set; }

	private List<PassiveAbility> _passives = new List<PassiveAbility>();

	public LevelBonus(HeroStats hero) {
		Lives = 2;
		MeeleAttack = hero._meeleAttack > 0 ? 1 : 0;
		RangedAttack = hero._rangedAttack > 0 ? 1 : 0;
		Defense = 1;
		MagicResist = 0.05f;

		if (hero.Level == 2) {
			_passives.Add(new SlowingStrike());
		} else if (hero.Level == 3) {
			_passives.Add(new Thorns());
		}
	}

	public List<PassiveAbility> GetPassives() {
		return _passives;
	}
}
