using UnityEngine;

public class TargetCursor : MonoBehaviour {
	public static TargetCursor Create(HexagonController hex, Transform parent) {
		throw new System.NotImplementedException();
	}

	public void Destroy() {
		throw new System.NotImplementedException();
	}
}
