using UnityEngine;

/// <summary>
/// The players are its direct children, in turn order.
/// </summary>
public class PlayersController : MonoBehaviour {
	public PlayerController _independents;

	public int Count {
		get { return transform.childCount; }
	}

	public PlayerController Player(int i) {
		return transform.GetChild(i).GetComponent<PlayerController>();
	}

	/// <summary>
	/// The game ends when one undefeated player other than the independents is left.
	/// </summary>
	public void CheckGameEnd() {
		PlayerController winner = null;
		int playing = 0;

		for (int i = 0; i < Count; i++) {
			var player = Player(i);

			if (!player.IsIndependents() && !player.IsDefeated()) {
				winner = player;
				playing++;
			}
		}

		if (playing == 1) {
			EventController.OnGameEnd(winner);
		}
	}
}
