/*
 * Event text modal. Create sets the title, body, breakability and an optional close callback, and
 * Open can add a camera blur.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventWindow : TextWindow
{
	private bool _enableBlurEffect;

	public static EventWindow Create(string eventName, string eventText, bool breakable = false, CallbackWindow.Callback callback = null, bool enableBlurEffect = false)
	{
		EventWindow window = UnityHelper.CreatePrefab("gui/modals/eventWindowPrefab").GetComponent<EventWindow>();

		window._mainText.text = eventName;
		window._text.text = eventText;
		window._breakable = breakable;
		window._enableBlurEffect = enableBlurEffect;

		// A null callback is stored as well; CallbackWindow.Close skips it.
		window._callback.Add(callback);

		return window;
	}

	public override void Open()
	{
		base.Open();

		// The blur is kept in _blurEffect so that ModalWindow.Close can destroy it.
		if(_enableBlurEffect)
			_blurEffect = CameraController.GetCamera().AddEffect<PostFX.BlurEffect>();
	}
};
