using System.Xml;

/// <summary>
/// A place with a story ("text") that gives its reward and experience to the first army to
/// explore it.
/// </summary>
public class ExplorablePlaceController : OwnedObjectController {
	private string _text;
	private Reward _reward;
	private int _experience;
	private bool _explored;

	public string GetMainText() {
		return name;
	}

	public string GetInfoText() {
		return _explored ? "Nothing is left to find here." : _text;
	}

	public override void Visit(ArmyController visitor) {
		base.Visit(visitor);

		if (visitor.GetOwner().IsHuman()) {
			Modals.Open(ExplorationWindow.Create(this, visitor));
		}
	}

	/// <summary>
	/// The reward goes to the visiting army and the experience to its hero, once.
	/// </summary>
	public void Explore(OwnedObjectController visitor) {
		if (_explored) {
			return;
		}

		_explored = true;

		var army = (ArmyController)visitor;
		var hero = army.GetHero();

		army.AddReward(_reward);

		if (hero != null) {
			hero.AddExperience(_experience, army.GetOwner());
		}

		Modals.Open(RewardModal.Create(_reward, hero != null ? _experience : 0));
		GetComponentInParent<GameController>()._worldUI.Refresh();
	}

	public override void Load(XmlElement node, GameController game) {
		base.Load(node, game);

		_text = node.GetAttribute("text");
		_reward = new Reward(node);
		_experience = GameController.ReadInt(node, "experience");
		_explored = node.GetAttribute("explored") == "true";
	}

	public override XmlElement Save(XmlElement parent) {
		var node = base.Save(parent);

		node.SetAttribute("text", _text);
		_reward.Save(node);
		node.SetAttribute("experience", _experience.ToString());
		node.SetAttribute("explored", _explored ? "true" : "false");

		return node;
	}
}
