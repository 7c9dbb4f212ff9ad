/*
 * Text-only hint that can close itself after a timeout and widens its background to fit the text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal
{
	public class SimpleHint : HintModal
	{
		public RectTransform _background;

		private float _startTime;
		private float _interval;
		private bool _checkTimeout;

		public static SimpleHint Create(string text, Vector2 anchoredPosition, float interval = 0)
		{
			SimpleHint modal = CreateModal<SimpleHint>("simpleHintPrefab");

			modal._mainText.text = text;
			modal._anchoredPosition = anchoredPosition;

			// An interval of zero or less turns the timeout off. The clock starts at creation, not
			// at Open.
			modal._checkTimeout = interval > 0;
			modal._interval = interval;
			modal._startTime = Time.time;
			
			return modal;
		}

		public void Start()
		{
			// Adds half the text's preferred width to the background's current width.
			_background.sizeDelta += new Vector2(_mainText.preferredWidth / 2F, 0);
		}

		protected override void Update()
		{
			base.Update();

			if(_checkTimeout && (_interval + _startTime) < Time.time)
			{
				Close();
				// Cleared so that Close is not called again on later frames while the close
				// animation plays.
				_checkTimeout = false;
			}
		}
	};
}
