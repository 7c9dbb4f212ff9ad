using UnityEngine;

/// <summary>
/// An owned object shown by a model, the child that holds its renderer and animator.
/// </summary>
public class ModelObjectController : OwnedObjectController {
	public GameObject _model;

	public void PlayAnimation(string trigger) {
		_model.GetComponent<Animator>().SetTrigger(trigger);
	}
}
