using UnityEngine;

/// <summary>
/// Turns toward its target every frame; without a target it is hidden.
/// </summary>
public class DirectionCursor : MonoBehaviour {
	private Transform _target;

	public void SetTarget(Transform target) {
		_target = target;
		gameObject.SetActive(target != null);
	}

	public void Update() {
		var direction = Camera.main.WorldToScreenPoint(_target.position) - transform.position;
		transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
	}
}
