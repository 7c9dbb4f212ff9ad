/*
 * Text window filled from a PlaceInfo's title, text and sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceWindow : TextWindow
{
	public Image _image;

	public static PlaceWindow Create(PlaceInfo info)
	{
		PlaceWindow window = CreateModal<PlaceWindow>("placeWindowPrefab");

		window._mainText.text = info._title;
		window._text.text = info._info;
		window._image.sprite = info._sprite;

		return window;
	}
};
