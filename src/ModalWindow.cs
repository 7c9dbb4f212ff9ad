/*
 * Base modal. Open and Close drive an optional Animator. Once the Animator reaches a state named
 * End, the window destroys itself and tells Modals to refresh the input blocker. Without an
 * Animator, Close destroys the window at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalWindow : MonoBehaviour
{
	public Text _mainText;
    public bool _breakable;

    protected PostFX.Effect _blurEffect = null;

    private Animator _animator;

	/// <summary>
	/// Blocking modals activate the input blocker; subclasses can override this.
	/// </summary>
	public virtual bool IsBlocking()
	{
		return true;
	}

	public virtual void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	public virtual void ResetTransform()
	{
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
	}

	public virtual void Open()
	{
		if(_animator)
			_animator.SetTrigger("Open");
	}

    /// <summary>
    /// Closes only when _breakable is set. Modals.BreakModals calls this on the topmost modal.
    /// </summary>
    public void Break()
    {
        if(_breakable)
            Close();
    }

	public virtual void Close()
	{
        if(_blurEffect)
            _blurEffect.Destroy();

		if(_animator)
			_animator.SetTrigger("Close");
		else
			Destroy();
	}

	protected virtual void Update()
	{
		if(!_animator)
			return;

		if(_animator.GetCurrentAnimatorStateInfo(0).IsName("End"))
			Destroy();
	}

	protected virtual void Destroy()
	{
		Destroy(gameObject);

		// Destroy is deferred to the end of the frame, so the window is detached now. Unparented,
		// it no longer counts in the child scan that UpdateChanges runs next.
		gameObject.transform.SetParent(null);

		Modals.UpdateChanges();
	}

	protected static T CreateModal<T>(string name) where T : ModalWindow
	{
		T window = UnityHelper.CreatePrefab("gui/modals/" + name).GetComponent<T>();
		window.transform.localPosition = Vector3.zero;
		window.transform.localScale = Vector3.one;
		return window;
	}
};
