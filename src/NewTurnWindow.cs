/*
 * Turn announcement showing the current player's name and the round as a day number. It is
 * breakable only in singleplayer games, and the optional callback runs on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewTurnWindow : TextWindow
{
	public static NewTurnWindow Create(WorldUIController ui, CallbackWindow.Callback callback = null)
	{
		NewTurnWindow window = UnityHelper.CreatePrefab("gui/modals/newTurnWindowPrefab").GetComponent<NewTurnWindow>();

		window._mainText.text = ui.CurrentPlayer().name + "'s turn. Day " + ui.GetRound().ToString() + ".";

		window._callback.Add(callback);

		window._breakable = GameConfiguration._gameType == GameType.Singleplayer;

		return window;
	}
};
