/*
 * Puts a step object under this object at each hex of a path after clearing the old steps; a null
 * path only clears them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks each hex of the chosen path with a step.
/// </summary>
public class PathController : MonoBehaviour {
	private List<HexagonController> _path;

	public void ShowPath(List<HexagonController> path) {
		// Compares references, so the same list is not redrawn even if its hexes have changed.
		if (path == _path) {
			return;
		}

		HidePath();
		_path = path;

		if (path == null) {
			return;
		}

		foreach (var hex in path) {
			var step = new GameObject("step");
			step.AddComponent<MeshRenderer>();
			step.transform.SetParent(transform);
			step.transform.position = hex.GetPosition();
		}
	}

	public void HidePath() {
		_path = null;
		UnityHelper.DestroyChildren(transform);
	}
}
