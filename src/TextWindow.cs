/*
 * Callback window with a body text. Its continue button just closes the window, which runs the
 * callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TextWindow : CallbackWindow
{
	public Text _text;

	public void OnContinue()
	{
		Close();
	}
};
