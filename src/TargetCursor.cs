using UnityEngine;

/// <summary>
/// Marks a spell's target; Destroy lets it close itself.
/// </summary>
public class TargetCursor : AnimatedCursor {
	public static TargetCursor Create(HexagonController hex, Transform parent) {
		var cursor = UnityHelper.CreatePrefab("cursors/targetCursor", parent).GetComponent<TargetCursor>();
		cursor.transform.position = hex.GetPosition();
		return cursor;
	}

	public void Destroy() {
		_animator.SetTrigger("Close");
	}
}
