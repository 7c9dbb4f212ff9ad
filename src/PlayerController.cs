using System.Xml;
using UnityEngine;

/// <summary>
/// A player: a child of the PlayersController, named by its name. Its armies, towns and places
/// are children of its folders.
/// </summary>
public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Computer players end their turn at once: there is no AI.
	/// </summary>
	public enum PlayerType { Human, Computer, Independents }

	public PlayerType _type;
	public Faction _faction;
	public int _gold;

	public Transform _armies;
	public Transform _towns;
	public Transform _places;

	protected void Awake() {
		_armies = CreateFolder("armies");
		_towns = CreateFolder("towns");
		_places = CreateFolder("places");
	}

	private Transform CreateFolder(string folderName) {
		var folder = new GameObject(folderName).transform;
		folder.SetParent(transform);
		return folder;
	}

	public PlayerType Type() {
		return _type;
	}

	public bool IsHuman() {
		return _type == PlayerType.Human;
	}

	public bool IsIndependents() {
		return _type == PlayerType.Independents;
	}

	public string GetName() {
		return name;
	}

	public int GetGold() {
		return _gold;
	}

	public void AddGold(int gold) {
		_gold += gold;
	}

	public Faction GetFaction() {
		return _faction;
	}

	/// <summary>
	/// The first army with a living hero, or null.
	/// </summary>
	public ArmyController GetHeroArmy() {
		foreach (Transform child in _armies) {
			var army = child.GetComponent<ArmyController>();
			var hero = army.GetHero();

			if (hero != null && !hero.IsDead()) {
				return army;
			}
		}

		return null;
	}

	/// <summary>
	/// A computer player only logs its news; a human gets it as an event at its next turn.
	/// </summary>
	public virtual void AddNews(string text, PlayerController from, Transform target) {
		Debug.Log(name + ": " + text);
	}

	public void ReleaseResources(PlayerController to) {
		foreach (var folder in new[] { _armies, _towns, _places }) {
			while (folder.childCount > 0) {
				folder.GetChild(0).GetComponent<OwnedObjectController>().SetOwner(to);
			}
		}
	}

	public bool IsDefeated() {
		return _armies.childCount == 0 && _towns.childCount == 0;
	}

	/// <summary>
	/// Called when the player may have lost its last army or town.
	/// </summary>
	public void CheckDefeat() {
		if (IsDefeated()) {
			EventController.OnPlayerDefeated(this);
		}
	}

	public void StartTurn() {
		foreach (Transform army in _armies) {
			army.GetComponent<ArmyController>().RefillMoves();
		}
	}

	/// <summary>
	/// A "player" element (name, type, faction, gold) holding its armies, towns and places.
	/// </summary>
	public void Load(XmlElement node, GameController game) {
		_type = node.GetAttribute("type").ToEnum<PlayerType>();
		_faction = new Faction(node.GetAttribute("faction"));
		_gold = GameController.ReadInt(node, "gold");

		foreach (XmlElement child in node.SelectNodes("*")) {
			game.Spawn(child, this);
		}
	}

	public void Save(XmlElement parent) {
		var node = parent.OwnerDocument.CreateElement("player");
		parent.AppendChild(node);

		node.SetAttribute("name", name);
		node.SetAttribute("type", _type.ToString());
		node.SetAttribute("faction", _faction.GetName());
		node.SetAttribute("gold", _gold.ToString());

		foreach (var folder in new[] { _armies, _towns, _places }) {
			foreach (Transform child in folder) {
				child.GetComponent<GameObjectController>().Save(node);
			}
		}
	}
}
