using UnityEngine;

public class PathController : MonoBehaviour {
	public void HidePath() {
		throw new System.NotImplementedException();
	}
}
