/*
 * Builds a floating damage readout above a battle unit from one sprite per digit, centred on the
 * effect, with an optional second row showing lives in purple after a leading icon, then schedules
 * its own removal.
 */
using UnityEngine;

namespace FX {

    public class DamageEffectController : Effect {

        public Transform _lives;
        public Transform _deaths;

        private static Color DeathColor {
            get {

                return new Color(120/255f, 50/255f, 120/255f); // Purple..
            }
        }

        #region Methods

        /// <summary>
        /// Each digit gets its own material copy, so the tint set here does not recolour other
        /// numbers that share the prefab material.
        /// </summary>
        private static void CreateNumber(Transform parent, char value, float position, Color color) {

            var gameObject = UnityHelper.CreatePrefab("fx/damage/numberPrefab", parent);
            gameObject.transform.localPosition = new Vector3(position, 0, 0);

            var renderer = gameObject.GetComponent<SpriteRenderer>();
            renderer.sprite = Resources.Load("icons/numbers/" + value, typeof(Sprite)) as Sprite;
            renderer.material = new Material(renderer.material);
            renderer.material.SetColor("_redColor", color);
        }

		public static Effect Create(BattleUnitController unit, int damage, int lives, Color color) {

            var effect = Effect.Create(unit, "damage", "effect") as DamageEffectController;
            effect.transform.localPosition += new Vector3(0, 1f, 0);

            damage = Mathf.Abs(damage);

            string text = damage.ToString();

            var count = text.Length;

            // Digits are spaced 0.30 apart, or 0.20 for exactly 11, and centred: for 123 the start
            // is -0.30, giving -0.30, 0 and 0.30.
            var size = damage == 11 ? 0.20f : 0.30f;
            var position = -((count - 1) * size)*0.5f;

            for (int i = 0; i < text.Length; i++) {

                CreateNumber(effect._lives, text[i], position, color);
                position += size;
            }

            effect._deaths.gameObject.SetActive(lives > 0);

            if (lives > 0) {

                text = lives.ToString();
                count = text.Length + 1;
                position = -((count - 1) * size) * 0.5f;

                // The first slot holds the row's existing child, nudged 0.05 left; for lives 5
                // with 0.30 spacing, count is 2, so the child sits at -0.20 and the digit at 0.15.
                for (int i = 0; i < count; i++) {

                    if (i == 0) {

                        effect._deaths.GetChild(0).localPosition = new Vector3(position - 0.05f, 0, 0);

                    } else {

                        CreateNumber(effect._deaths, text[i - 1], position, DeathColor);
                    }

                    position += size;
                }
            }

            effect.Destroy();

            return effect;
        }
        #endregion
    }
}
