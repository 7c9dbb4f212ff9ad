using UnityEngine;

/// <summary>
/// One hex of a map: column _x, row _y. A unit may occupy it, and a place or town be based on
/// it; its scenery sits under its "environment" child.
/// </summary>
public class HexagonController : MonoBehaviour {
	public int _x;
	public int _y;
	public float _altitude;
	public string _environment;
	public SelectionFlag _selection;

	public GameObjectController _occupiedBy;

	public GameObjectController OccupiedBy {
		get { return _occupiedBy; }
	}

	public GameObjectController BasedBy { get; set; }

	public Transform GetEnvironment() {
		return transform.Find("environment");
	}

	public float GetAltitude() {
		return _altitude;
	}

	/// <summary>
	/// Where a unit on the hex stands: its centre, raised to its altitude.
	/// </summary>
	public Vector3 GetPosition() {
		var position = transform.position;
		return new Vector3(position.x, _altitude, position.z);
	}
}
