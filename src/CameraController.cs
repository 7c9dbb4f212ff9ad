using UnityEngine;
using UnityEngine.EventSystems;

public class CameraController : MonoBehaviour {
	private static CameraController _instance;

	public Camera _mainCamera;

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
		throw new System.NotImplementedException();
	}

	public void OnBeginDrag(Vector2 position) {
		throw new System.NotImplementedException();
	}

	public void OnDrag(PointerEventData eventData) {
		throw new System.NotImplementedException();
	}

	public void Rotate(float degrees) {
		throw new System.NotImplementedException();
	}

	public void Zoom(float delta) {
		throw new System.NotImplementedException();
	}
}
