using System.Xml;

/// <summary>
/// Gold and an artifact or none: the "gold" attribute and an "artifact" child of an element.
/// </summary>
public class Reward {
	private int _gold;
	private Artifact _artifact;

	public Reward(XmlElement node) {
		_gold = GameController.ReadInt(node, "gold");

		var artifact = node.SelectSingleNode("artifact") as XmlElement;
		_artifact = (artifact != null) ? new Artifact(artifact) : null;
	}

	public void Save(XmlElement node) {
		node.SetAttribute("gold", _gold.ToString());

		if (_artifact != null) {
			_artifact.Save(node);
		}
	}

	public int GetGold() {
		return _gold;
	}

	public Artifact GetArtifact() {
		return _artifact;
	}
}
