using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Builds the world from the map XML in GameConfiguration._mapNode (the default map without
/// one) and writes it back to a file with SaveGame. The map element holds width, height, round
/// and the current player; "hex" elements; "player" elements with their armies, towns and
/// places; and the places that nobody owns.
/// </summary>
public class GameController : MonoBehaviour {
	public bool _debugMode;
	public WorldUIController _worldUI;
	public MapController _map;
	public PlayersController _players;
	public Transform _places;
	public MissionScript _mission = new MissionScript();

	/// <summary>
	/// The round and the player on turn as the map gives them; the world UI carries them on.
	/// </summary>
	public int _round = 1;
	private PlayerController _mapPlayer;

	void Awake() {
		var root = GameConfiguration._mapNode as XmlElement;

		if (root == null) {
			var doc = new XmlDocument();
			doc.LoadXml((Resources.Load("maps/default") as TextAsset).text);
			root = doc.DocumentElement;
		}

		_map = CreateChild("map").AddComponent<MapController>();
		_map.Load(root);
		_players = CreateChild("players").AddComponent<PlayersController>();
		_places = CreateChild("places").transform;

		foreach (XmlElement node in root.SelectNodes("player")) {
			var playerObject = CreateChild(node.GetAttribute("name"), _players.transform);
			var player = node.GetAttribute("type") == "Human" ? playerObject.AddComponent<HumanPlayer>() : playerObject.AddComponent<PlayerController>();

			player.Load(node, this);

			if (player.IsIndependents()) {
				_players._independents = player;
			}
		}

		foreach (XmlElement node in root.SelectNodes("*[not(self::player or self::hex)]")) {
			Spawn(node, null);
		}

		_round = ReadInt(root, "round", 1);
		_mapPlayer = FirstPlayer(false);

		for (int i = 0; i < _players.Count; i++) {
			if (_players.Player(i).name == root.GetAttribute("current")) {
				_mapPlayer = _players.Player(i);
			}
		}
	}

	private GameObject CreateChild(string childName, Transform parent = null) {
		var child = new GameObject(childName);
		child.transform.SetParent(parent ? parent : transform);
		return child;
	}

	void Update() {
		_mission.OnUpdate();
	}

	/// <summary>
	/// Makes a map object from its element: the prefab "world/&lt;element name&gt;Prefab", owned
	/// by owner, or among the unowned places for null.
	/// </summary>
	public GameObjectController Spawn(XmlElement node, PlayerController owner) {
		var obj = UnityHelper.CreatePrefab("world/" + node.Name + "Prefab", _places).GetComponent<GameObjectController>();

		obj.Load(node, this);

		if (owner) {
			((OwnedObjectController)obj).SetOwner(owner);
		}

		return obj;
	}

	private bool IsPlaying(PlayerController player) {
		return !player.IsIndependents() && !player.IsDefeated();
	}

	/// <summary>
	/// The next undefeated player other than the independents after current, wrapping; its turn
	/// starts, so its armies' moves are refilled.
	/// </summary>
	public PlayerController NextPlayer(PlayerController current) {
		int index = current.transform.GetSiblingIndex();

		for (int i = 1; i <= _players.Count; i++) {
			var player = _players.Player((index + i) % _players.Count);

			if (IsPlaying(player)) {
				player.StartTurn();
				return player;
			}
		}

		return null;
	}

	/// <summary>
	/// The first undefeated player other than the independents; with fromMap, the player on turn
	/// when the map was saved, while it is still playing.
	/// </summary>
	public PlayerController FirstPlayer(bool fromMap) {
		if (fromMap && IsPlaying(_mapPlayer)) {
			return _mapPlayer;
		}

		for (int i = 0; i < _players.Count; i++) {
			if (IsPlaying(_players.Player(i))) {
				return _players.Player(i);
			}
		}

		return null;
	}

	public void SaveGame(string path) {
		var doc = new XmlDocument();
		var root = doc.CreateElement("map");
		doc.AppendChild(root);

		_map.Save(root);
		root.SetAttribute("round", (_worldUI ? _worldUI.GetRound() : _round).ToString());
		root.SetAttribute("current", (_worldUI ? _worldUI.CurrentPlayer() : _mapPlayer).name);

		for (int i = 0; i < _players.Count; i++) {
			_players.Player(i).Save(root);
		}

		foreach (Transform place in _places) {
			place.GetComponent<GameObjectController>().Save(root);
		}

		File.WriteAllText(path, doc.OuterXml);
	}

	public void StartBattle(ArmyController attacker, ArmyController defender) {
		BattleUIController.Create(this, attacker, defender);
	}

	/// <summary>
	/// The winner takes 10 experience (for its hero) and 5 gold a unit killed, and the loser's
	/// first artifact; a human side sees its victory or defeat. A dead garrison gives its town to
	/// the attacker; other dead armies leave the map. Then a side left without armies and towns
	/// is defeated.
	/// </summary>
	public void OnBattleEnd(ArmyController attacker, ArmyController defender) {
		var attackerOwner = attacker.GetOwner();
		var defenderOwner = defender.GetOwner();
		var garrison = defender as GarrisonArmy;
		var winner = attacker.IsDead() ? defender : attacker;
		var loser = winner == attacker ? defender : attacker;
		var hero = winner.GetHero();
		int experience = 0;

		foreach (var unit in loser.GetUnits()) {
			if (unit != null) {
				experience += 10 * (unit._desc.GetLastBattleCount() - unit._desc.GetCount());
			}
		}

		var node = new XmlDocument().CreateElement("reward");
		node.SetAttribute("gold", (experience / 2).ToString());
		loser._artifacts.ForEach(artifact => artifact.Save(node));
		var reward = new Reward(node);

		winner.AddReward(reward);

		if (hero != null && !hero.IsDead()) {
			hero.AddExperience(experience, winner.GetOwner());
		}
		if (winner.GetOwner().IsHuman()) {
			Modals.Open(BattleVictoryWindow.Create(winner, loser, reward, experience));
		}
		if (loser.GetOwner().IsHuman()) {
			Modals.Open(BattleDefeatWindow.Create(loser, winner));
		}

		if (garrison && garrison.IsDead()) {
			garrison.GetTown().SetOwner(attackerOwner);
		}

		foreach (var army in new[] { attacker, defender }) {
			if (army.IsDead() && !(army is GarrisonArmy)) {
				army.Remove();
			}
		}

		defenderOwner.CheckDefeat();
		attackerOwner.CheckDefeat();
	}

	public static int ReadInt(XmlElement node, string attribute, int value = 0) {
		return node.HasAttribute(attribute) ? int.Parse(node.GetAttribute(attribute)) : value;
	}

	public static float ReadFloat(XmlElement node, string attribute) {
		return node.HasAttribute(attribute) ? float.Parse(node.GetAttribute(attribute), CultureInfo.InvariantCulture) : 0f;
	}
}
