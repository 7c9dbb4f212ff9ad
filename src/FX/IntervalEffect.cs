/*
 * Runs a timed tween: Awake records the start time, and each frame elapsed time over _interval
 * becomes a progress value for OnUpdate, linear for RAMP or sin(πp) rising to 1 and back for
 * SWING.
 */
using UnityEngine;

namespace FX {

	public class IntervalEffect : MonoBehaviour {

		protected enum ProgressType { RAMP, SWING }; 
		protected float _startTime;
		protected float _interval = 0.2f;

		public static T Create<T>(GameObject obj) where T : IntervalEffect {

			// An existing component is returned as is, so its timing is not restarted.
			var script = obj.GetComponent<T>();
			if (script != null) {
				return script;
			}

			script = obj.AddComponent<T>();

			return script;
		}

		protected virtual void OnCreate() {

			_startTime = Time.time;
		}

		protected virtual void OnUpdate(float progress) {
			
		}

		protected virtual ProgressType GetProgressType() {

			return ProgressType.RAMP;
		}

		void Awake() {

			OnCreate ();
		}

		private float TransformProgress(float progress) {

			var progressType = GetProgressType();

			if (progressType == ProgressType.SWING) {

				return Mathf.Sin (progress * Mathf.PI);
			}

			return progress;
		}

		void Update() {

			var deltaTime = Time.time - _startTime;
			var progressRaw = deltaTime / _interval;

			// Past the interval the scale is set to one and only this component is removed, not
			// the object.
			if (progressRaw > 1) {

				transform.localScale = Vector3.one;

				Destroy (this);

				return;
			}

			var progress = TransformProgress (progressRaw);

			OnUpdate (progress);
		}
	}
}
