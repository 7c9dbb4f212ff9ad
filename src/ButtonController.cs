/*
 * Drives an Animator's Show and Hide triggers, clearing the opposite trigger first so a stale one
 * cannot fire after the new one.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
    Animator _animator;

    public void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void Show()
    {
        _animator.ResetTrigger("Hide");
        _animator.SetTrigger("Show");
    }

    public void Hide()
    {
        _animator.ResetTrigger("Show");
        _animator.SetTrigger("Hide");
    }
}
