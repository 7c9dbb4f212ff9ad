/*
 * A modal with one question: Create fills the question and the yes label and keeps both callbacks;
 * OnYes and OnNo each run their own callback, when set, and then Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class YesNoWindow : ModalWindow
{
	public Text _yesLabel;

	private CallbackWindow.Callback _yes;
	private CallbackWindow.Callback _no;

	/// <summary>
	/// Either callback may be null; the window closes on either answer.
	/// </summary>
	public static YesNoWindow Create(string text, CallbackWindow.Callback yes, CallbackWindow.Callback no, string yesLabel)
	{
		YesNoWindow window = CreateModal<YesNoWindow>("yesNoWindowPrefab");

		window._mainText.text = text;
		// Only the yes button gets a label here; the no button keeps its prefab's.
		window._yesLabel.text = yesLabel;
		window._yes = yes;
		window._no = no;

		return window;
	}

	public void OnYes()
	{
		if(_yes != null)
			_yes();

		Close();
	}

	public void OnNo()
	{
		if(_no != null)
			_no();

		Close();
	}
};
