/*
 * An enchantment that drives its Animator through triggers: starting and stopping movement set
 * matching triggers, Destroy only starts a fade-out, and Update removes the object once the base
 * layer reaches End.
 */
using UnityEngine;

namespace FX
{
	public class AnimatorEnchantment : Enchantment 
	{
		protected Animator _animator;

		public override void OnCreate ()
		{
			_animator = GetComponent<Animator> ();
		}

        public override void Destroy()
        {
            _animator.SetTrigger("FadeOut");
        }

		public override void OnStartMoving ()
		{
			_animator.SetTrigger ("StartMoving");
		}

		public override void OnEndMoving ()
		{
			_animator.SetTrigger ("EndMoving");
		}

		public virtual void Update ()
		{
			if (_animator.GetCurrentAnimatorStateInfo (0).IsName ("End")) {
				Destroy (gameObject);
			}
		}
	}
}
