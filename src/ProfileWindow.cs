/*
 * Name-entry modal. Create pre-fills a known profile name, Update keeps the continue button
 * enabled only while the field has text, and OnContinue passes the text to the callback before
 * closing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ProfileWindow : ModalWindow
{
	public InputField _inputField;
	public Button _continueButton;

	public delegate void CallbackHandler(string name);

	private CallbackHandler _onCallback;

	public static ProfileWindow Create(string profileName, CallbackHandler callback)
	{
		ProfileWindow window = UnityHelper.CreatePrefab("gui/modals/profileWindowPrefab").GetComponent<ProfileWindow>();

		// An empty name leaves the field blank and the button disabled until the player types.
		bool interactable = profileName != string.Empty;

		window._continueButton.interactable = interactable;
		window._onCallback = callback;

		if(interactable)
			window._inputField.text = profileName;

		return window;
	}

	public void Update()
	{
		// The InputField placeholder is active only while the field is empty.
		_continueButton.interactable = !_inputField.placeholder.IsActive();
	}

	public void OnContinue()
	{
		_onCallback(_inputField.text);
		Close();
	}
};
