/*
 * Squashes the object on a SWING curve and restores its start scale on removal; at the peak val is
 * 0.5, so the scale is the original times 1.25, 0.5 and 1.25.
 */
using UnityEngine;

namespace FX {

	public class SqueezeEffect : IntervalEffect {

		private Vector3 _originalScale;
		private float _squashRatio = 0.5f;

		protected override void OnCreate ()
		{
			base.OnCreate ();

			_originalScale = transform.localScale;
		}

		protected override ProgressType GetProgressType ()
		{
			return ProgressType.SWING;
		}

		protected override void OnUpdate (float progress)
		{
			var val = progress * _squashRatio;
			transform.localScale = Vector3.Scale (_originalScale, new Vector3 (1f + val * 0.5f, 1f - val, 1f + val * 0.5f));
		}

		public void OnDestroy() {

			transform.localScale = _originalScale;
		}
	}
}
