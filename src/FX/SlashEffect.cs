using UnityEngine;

namespace FX {
    
	public class SlashEffect : Effect {

        public Color _mainColor;
        public Color _secondaryColor;
        public float _progress;

        private Material _material;

        private void Awake() {

            var renderer = GetComponent<MeshRenderer>();
            // Gives this object its own material copy, so _progress does not change other slashes.
            // Awake calls Update at once so the first frame already has the value.
            _material = renderer.material = new Material(renderer.material);
            Update();		
		}

        /// <summary>
        /// Empty on purpose. A slash is never destroyed through Effect.Destroy.
        /// </summary>
        public override void Destroy() {

        }

        void Update() {

            _material.SetFloat("_progress", _progress);
        }
    }
}
