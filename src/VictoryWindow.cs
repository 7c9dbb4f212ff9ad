/*
 * Builds the victory modal, naming the winner in its text and adding back to the window's callback
 * list.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryWindow : TextWindow
{
	public static VictoryWindow Create(PlayerController winner, CallbackWindow.Callback back)
	{
		VictoryWindow window = CreateModal<VictoryWindow>("victoryWindowPrefab");

		window._mainText.text = "Victory";
		window._text.text = winner.GetName() + " has won the game.";

		window._callback.Add(back);

		return window;
	}
};
