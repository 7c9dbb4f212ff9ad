using UnityEngine;

/// <summary>
/// A cursor that removes itself once its animation reaches the state "End".
/// </summary>
public class AnimatedCursor : MonoBehaviour {
	public Animator _animator;

	public void Update() {
		if (_animator.GetCurrentAnimatorStateInfo(0).IsName("End")) {
			Destroy(gameObject);
		}
	}
}
