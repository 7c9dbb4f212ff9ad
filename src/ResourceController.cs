using System.Xml;

/// <summary>
/// A resource lying on the map: a treasure (gold and an artifact) or a scroll (a "spell").
/// The army that comes onto it takes it, and it is gone.
/// </summary>
public class ResourceController : OwnedObjectController {
	private Reward _reward;
	private MagicAbility _spell;

	public override void Visit(ArmyController visitor) {
		bool human = visitor.GetOwner().IsHuman();

		if (_spell != null) {
			visitor._spells.Add(_spell);

			if (human) {
				Modals.Open(ResourceWindow.CreateScroll(_spell, null));
			}
		} else {
			visitor.AddReward(_reward);

			if (human) {
				Modals.Open(ResourceWindow.CreateTreasure(_reward.GetGold(), _reward.GetArtifact()));
			}
		}

		Remove();
	}

	public override void Load(XmlElement node, GameController game) {
		base.Load(node, game);

		var spell = node.SelectSingleNode("spell") as XmlElement;

		if (spell != null) {
			_spell = new MagicAbility(spell);
		} else {
			_reward = new Reward(node);
		}
	}

	public override XmlElement Save(XmlElement parent) {
		var node = base.Save(parent);

		if (_spell != null) {
			_spell.Save(node);
		} else {
			_reward.Save(node);
		}

		return node;
	}
}
