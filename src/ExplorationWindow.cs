/*
 * Shows an explorable place's texts. OnContinue has the visitor explore the place and then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExplorationWindow : ModalWindow
{
	private ExplorablePlaceController _place;
	private OwnedObjectController _visitor;

	public Text _text;
	public Image _image;

	public static ExplorationWindow Create(ExplorablePlaceController place, OwnedObjectController visitor)
	{
		ExplorationWindow window = CreateModal<ExplorationWindow>("explorationWindowPrefab");

		window._place = place;
		window._visitor = visitor;

		window._mainText.text = place.GetMainText();
		window._text.text = place.GetInfoText();
 
		return window;
	}

	public void OnContinue()
	{
		// Explore runs only through this button. Closing by other means, such as Break, does not
		// explore.
		_place.Explore(_visitor);

		Close();
	}
};
