using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Sells its artifacts, each at its own price ("cost"); a sold slot stays as null (an empty
/// "artifact" element).
/// </summary>
public class BlackMarketController : OwnedObjectController {
	private List<Artifact> _artifacts = new List<Artifact>();
	private List<int> _prices = new List<int>();

	public List<Artifact> GetArtifacts() {
		return _artifacts;
	}

	public int GetArtifactPrice(Artifact artifact) {
		return _prices[_artifacts.IndexOf(artifact)];
	}

	/// <summary>
	/// The customer's owner pays and the army gets the artifact; without the gold nothing
	/// changes and the result is false.
	/// </summary>
	public bool BuyArtifact(Artifact artifact, ArmyController customer) {
		int price = GetArtifactPrice(artifact);
		var owner = customer.GetOwner();

		if (owner.GetGold() < price) {
			return false;
		}

		owner.AddGold(-price);
		_artifacts[_artifacts.IndexOf(artifact)] = null;
		customer._artifacts.Add(artifact);

		return true;
	}

	public override void Visit(ArmyController visitor) {
		base.Visit(visitor);

		if (visitor.GetOwner().IsHuman()) {
			Modals.Open(BlackMarketWindow.Create(this, visitor));
		}
	}

	public override void Load(XmlElement node, GameController game) {
		base.Load(node, game);

		foreach (XmlElement artifact in node.SelectNodes("artifact")) {
			_artifacts.Add(artifact.HasAttribute("name") ? new Artifact(artifact) : null);
			_prices.Add(GameController.ReadInt(artifact, "cost"));
		}
	}

	public override XmlElement Save(XmlElement parent) {
		var node = base.Save(parent);

		for (int i = 0; i < _artifacts.Count; i++) {
			var artifact = (_artifacts[i] != null) ? _artifacts[i].Save(node) : (XmlElement)node.AppendChild(node.OwnerDocument.CreateElement("artifact"));
			artifact.SetAttribute("cost", _prices[i].ToString());
		}

		return node;
	}
}
