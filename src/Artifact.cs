/*
 * Reads an artifact's name, title, info and price from an "artifact" element; Save writes them
 * back into a new element of that kind, so a saved artifact reloads with the same values.
 */
using System.Xml;

/// <summary>
/// An artifact, read from a map "artifact" element; its name also names its icon.
/// </summary>
public class Artifact {
	public string Name { get; private set; }
	private string _title;
	private string _info;
	private int _price;

	public Artifact(XmlElement node) {
		Name = node.GetAttribute("name");
		_title = node.GetAttribute("title");
		_info = node.GetAttribute("info");
		_price = GameController.ReadInt(node, "price");
	}

	/// <summary>
	/// Returns the appended element so callers can add to it, as the black market adds its cost.
	/// </summary>
	public XmlElement Save(XmlElement parent) {
		var node = parent.OwnerDocument.CreateElement("artifact");
		parent.AppendChild(node);

		node.SetAttribute("name", Name);
		node.SetAttribute("title", _title);
		node.SetAttribute("info", _info);
		node.SetAttribute("price", _price.ToString());

		return node;
	}

	public string GetTitle() {
		return _title;
	}

	public string GetInfo() {
		return _info;
	}

	public int GetPrice() {
		return _price;
	}
}
