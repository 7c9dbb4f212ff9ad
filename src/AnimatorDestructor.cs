/*
 * Destroys its game object once the Animator's base layer reaches a state named End.
 */
using UnityEngine;

public class AnimatorDestructor : MonoBehaviour
{
	private Animator _animator;

    public void Awake()
    {
		_animator = GetComponent<Animator>();
	}

	public void Update ()
    {
        if(_animator.GetCurrentAnimatorStateInfo(0).IsName("End"))
        {
            Destroy(gameObject);
        }
	}
}
