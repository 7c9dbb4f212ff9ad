using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The camera over the map: looks down on a ground point, pans with a drag, zooms and turns with a
/// pinch.
/// </summary>
public class CameraController : MonoBehaviour {
	private static CameraController _instance;

	public Camera _mainCamera;

	private Vector3 _dragPoint;

	public static CameraController GetCamera() {
		return _instance;
	}

	public void Awake() {
		_instance = this;
	}

	public T AddEffect<T>() where T : PostFX.Effect {
		return _mainCamera.gameObject.AddComponent<T>();
	}

	public void Move(Vector3 position) {
		transform.position = new Vector3(position.x, transform.position.y, position.z);
	}

	public void OnBeginDrag(Vector2 position) {
		_dragPoint = MapController.GetWorldPosition(_mainCamera, position);
	}

	/// <summary>
	/// Moves so that the ground point under the finger at the drag's start stays under it.
	/// </summary>
	public void OnDrag(PointerEventData eventData) {
		transform.position += _dragPoint - MapController.GetWorldPosition(_mainCamera, eventData.position);
	}

	public void Rotate(float degrees) {
		transform.eulerAngles += new Vector3(0, degrees, 0);
	}

	/// <summary>
	/// Fingers moving together (a positive delta) show more of the map.
	/// </summary>
	public void Zoom(float delta) {
		_mainCamera.orthographicSize = Mathf.Clamp(_mainCamera.orthographicSize + delta * 0.01f, 2, 10);
	}
}
