/*
 * Level-up modal. Create fills the hero's name, portrait, stat bonuses and new passive abilities,
 * and Open plays the level-up sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpWindow : CallbackWindow
{
	public Image _image;

	public Text _lives;
	public Text _attack;
	public Text _defense;
	public Text _magicResist;

	public GameObject _abilityFolder;

	public Text _abilityName;
	public Text _abilityType;
	public Transform _abilitySlot;

	public override void Open()
	{
		base.Open();

		AudioManager.Play(AudioManager.Track.LevelUp);
	}

	/// <summary>
	/// Writes "+value" and hides the stat's parent row unless the value is positive, so zero and
	/// negative bonuses are not shown.
	/// </summary>
	private void SetValue(Text text, int value)
	{
		text.text = "+" + value.ToString();
		text.transform.parent.gameObject.SetActive(value > 0);
	}

	public static LevelUpWindow Create(HeroStats hero, LevelBonus bonus)
	{
		LevelUpWindow window = CreateModal<LevelUpWindow>("levelUpWindowPrefab");

		window._mainText.text = hero.Name + " promotes to level " + hero.Level.ToRoman() + ".";

		window._image.sprite = Resources.Load("images/units/"+ hero.Name, typeof(Sprite)) as Sprite;

		window.SetValue(window._lives, bonus.Lives);
		// Attack shows the larger of the melee and ranged bonuses; melee 2 and ranged 3 give +3.
		window.SetValue(window._attack, Mathf.Max(bonus.MeeleAttack, bonus.RangedAttack));
		window.SetValue(window._defense, bonus.Defense);
		// MagicResist is a fraction shown as a percent, so 0.15 becomes 15. The int cast
		// truncates.
		window.SetValue(window._magicResist, (int) (bonus.MagicResist * 100F));

		bool isAbility = false;

		// Each passive ability adds an item to _abilitySlot, but the name and type labels keep
		// only the last ability's text.
		foreach(PassiveAbility ability in bonus.GetPassives())
		{
			window._abilityName.text = ability.Name;
            window._abilityType.text = "New passive ability.";

			Modal.AbilityItem.Create(window._abilitySlot, ability, 0);

			isAbility = true;
		}

		window._abilityFolder.SetActive(isAbility);

		return window;
	}
};
