/*
 * Effects are prefabs loaded from fx/<name>/<type>Prefab and placed at the origin of a unit's
 * transform; an Effect component on the prefab gets the unit as parent and an OnCreate call.
 * Enchantments are the attached kind, with hooks for starting and stopping movement.
 * InsufficientResourcesEffect is a half-second pulse that swells the object and reddens its text.
 */
using UnityEngine;

namespace FX {
    // Wrapper class that shows that the base class is not abstract..
	public class SimpleEffect : MonoBehaviour { 

        // Event catcher from animations..
        public void OnEvent(string name) { }
    }

	public class Effect : SimpleEffect {

		protected MovingUnitController _parent;

        public float _destroyDelay;

        public virtual void OnCreate() { }

        public virtual void Destroy() {
        
            Destroy(gameObject, _destroyDelay);
        }

        public static Effect Create(MovingUnitController unit, string name, string type) {
        
            var gameObject = UnityHelper.CreatePrefab("fx/" + name + "/" + type + "Prefab", unit.transform);
			gameObject.transform.localPosition = Vector3.zero;

            var effect = gameObject.GetComponent<Effect>();

            // Without an Effect component the prefab gets a SimpleEffect, which gives animation
            // events a receiver, and null is returned.
            if (effect != null) {

                effect._parent = unit;
                effect.OnCreate();

            } else {

                gameObject.AddComponent<SimpleEffect>();
            }
                        
            return effect;
        }       
    }

    // Attached effects..
    public class Enchantment : Effect {

        public static Enchantment Create(MovingUnitController unit, string name) {

            // Null when the prefab's component is not an Enchantment.
            return Effect.Create(unit, name, "enchantment") as Enchantment;     
        }

		public virtual void OnStartMoving() { }
		public virtual void OnEndMoving() { }
	}

	public class InsufficientResourcesEffect : IntervalEffect
	{
		private Vector3 _originalScale;
		private float _scaleRatio = 0.15f;
		private  UnityEngine.UI.Text _text;

		protected override ProgressType GetProgressType ()
		{
			return ProgressType.SWING;
		}

		protected override void OnCreate ()
		{
			base.OnCreate ();

			_interval = 0.5f;

			_text = GetComponentInChildren<UnityEngine.UI.Text> ();

			_originalScale = transform.localScale;

			AudioManager.Play (AudioManager.Track.Wrong);
		}

		protected override void OnUpdate (float progress)
		{
			// SWING progress peaks at 1 after 0.25 s, giving 1.15 times the start scale and fully
			// red text.
			transform.localScale = (1f + progress * _scaleRatio) * _originalScale;
			_text.color = Color.Lerp (Color.white, Color.red, progress);
		}

		void OnDestroy()
		{
			// Puts back the start scale, which IntervalEffect set to Vector3.one on finishing.
			transform.localScale = _originalScale;
		}
	}
}
