using System.Xml;
using UnityEngine;

/// <summary>
/// Anything that stands on a hex of the map. Its map element has the prefab's kind as its name
/// ("world/&lt;kind&gt;Prefab") and the hex as x and y.
/// </summary>
public class GameObjectController : MonoBehaviour {
	protected GameObject _field;
	public string _kind;

	public GameObject GetField() {
		return _field;
	}

	public HexagonController GetHex() {
		return _field.GetComponent<HexagonController>();
	}

	/// <summary>
	/// An object spread over several hexes would hand back its part nearest the point; every
	/// object here stands on one hex.
	/// </summary>
	public virtual GameObjectController GetNearestMeOrProxy(Vector3 point) {
		return this;
	}

	/// <summary>
	/// Places and towns are based on a hex; a unit may stand on it as well.
	/// </summary>
	public virtual void PlaceOn(HexagonController hex) {
		_field = hex.gameObject;
		hex.BasedBy = this;
		transform.position = hex.GetPosition();
	}

	/// <summary>
	/// Frees its hex and leaves its parent at once, so the owner's folders count it out before
	/// the deferred Destroy.
	/// </summary>
	public void Remove() {
		var hex = GetHex();

		if (hex.BasedBy == this) {
			hex.BasedBy = null;
		}
		if (hex._occupiedBy == this) {
			hex._occupiedBy = null;
		}

		transform.SetParent(null);
		Destroy(gameObject);
	}

	public virtual void Load(XmlElement node, GameController game) {
		_kind = node.Name;
		name = node.HasAttribute("name") ? node.GetAttribute("name") : _kind;

		PlaceOn(game._map.GetHexAt(GameController.ReadInt(node, "x"), GameController.ReadInt(node, "y")));

		var info = GetComponent<PlaceInfo>();

		if (info) {
			info._title = node.GetAttribute("title");
			info._info = node.GetAttribute("info");
			info._sprite = UnityHelper.LoadSprite("images/places/" + _kind);
		}
	}

	public virtual XmlElement Save(XmlElement parent) {
		var node = parent.OwnerDocument.CreateElement(_kind);
		parent.AppendChild(node);

		node.SetAttribute("name", name);
		node.SetAttribute("x", GetHex()._x.ToString());
		node.SetAttribute("y", GetHex()._y.ToString());

		var info = GetComponent<PlaceInfo>();

		if (info) {
			node.SetAttribute("title", info._title);
			node.SetAttribute("info", info._info);
		}

		return node;
	}
}
