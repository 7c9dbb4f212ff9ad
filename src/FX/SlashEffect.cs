using UnityEngine;

namespace FX {
    
	public class SlashEffect : Effect {

        public Color _mainColor;
        public Color _secondaryColor;
        public float _progress;

        private Material _material;

        private void Awake() {

            var renderer = GetComponent<MeshRenderer>();
            // Reading the material gives this object its own instance, so _progress does not change
            // other slashes; OnDestroy drops it. Awake calls Update at once so the first frame
            // already has the value.
            _material = renderer.material;
            Update();		
		}

        /// <summary>
        /// Empty on purpose. A slash is never destroyed through Effect.Destroy.
        /// </summary>
        public override void Destroy() {

        }

        void OnDestroy() {

            Destroy(_material);
        }

        void Update() {

            _material.SetFloat("_progress", _progress);
        }
    }
}
