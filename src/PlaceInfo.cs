using UnityEngine;

/// <summary>
/// What a long press on a place shows in the PlaceWindow.
/// </summary>
public class PlaceInfo : MonoBehaviour {
	public string _title;
	public string _info;
	public Sprite _sprite;
}
