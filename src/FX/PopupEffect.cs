/*
 * Scales the object linearly from zero to full size over the base interval of 0.2 seconds, and
 * forces full size when the component is removed.
 */
using UnityEngine;

namespace FX {

    public class PopupEffect : IntervalEffect {

        protected override void OnCreate ()
		{
			base.OnCreate ();

			SetScale (Vector3.zero);
        }

        private void SetScale(Vector3 scale) {

			transform.localScale = scale;
        }

		protected override void OnUpdate (float progress)
		{
			var scale = Vector3.Lerp (Vector3.zero, Vector3.one, progress);
			SetScale (scale);
		}

        protected void OnDestroy()
        {
            SetScale(Vector3.one);
        }
    }
}
