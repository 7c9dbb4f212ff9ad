/*
 * Replaces the parent unit's material with a copy of _material that keeps the unit's main texture,
 * feeds _progress to it every frame, and leaves the animator logic to the base class.
 */
using UnityEngine;

namespace FX {

	public class MaterialEnchantment : AnimatorEnchantment {

		public Material _material;
		public float _progress;

		private Material _materialOriginal;
		private Renderer _renderer;

		public override void OnCreate() {
			base.OnCreate();

			var renderer = _parent.GetRenderer ();
			// Without a renderer, _renderer stays null and Update and OnDestroy do nothing.
			if (!renderer) {
				return;
			}

			_renderer = renderer;
			_materialOriginal = renderer.material;
			renderer.material = new Material(_material);
			renderer.material.mainTexture = _materialOriginal.mainTexture;
		}

		public void OnDestroy()
		{
			// Puts the unit's original material back when the enchantment goes away, and drops the copy.
			if (_renderer) {
				Destroy(_renderer.material);
				_renderer.material = _materialOriginal;
			}
		}

		public override void Update() {
			
			if (_renderer) {
				_renderer.material.SetFloat("_progress", _progress);
			}

			base.Update();
		}
	}
}
