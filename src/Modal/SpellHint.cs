/*
 * Spell hint that adds the spell's mana cost to the common hint fields. The prefab must carry a
 * SpellHint for the cast to succeed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal
{
	public class SpellHint : HintModal
	{
		public Text _mana;

		public static SpellHint Create(MagicAbility spell, Sprite sprite, Vector2 position)
		{
			SpellHint hint = HintModal.Create("spellHintPrefab", spell.Name, spell.GetInfo(), sprite, position) as SpellHint;

			hint._mana.text = spell.ManaCost.ToString();

			return hint;
		}
	};
}
