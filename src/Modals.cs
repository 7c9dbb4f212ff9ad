/*
 * Singleton container for open modals. Open parents a window here, resets its transform and starts
 * it. Each change re-checks whether the input blocker should be active and moves the blocker just
 * below the last child, so the blocker covers everything except the topmost modal.
 */
using UnityEngine;
using UnityEngine.UI;

public class Modals : MonoBehaviour, IResolutionHandler
{
	private static Modals _instance;

	public GameObject _inputBlocker;

	static Modals GetInstance()
	{
		return _instance;
	}

	static void SetInstance(Modals instance)
	{
		_instance = instance;
	}

	void Awake()
	{
		SetInstance(this);

		UpdateChanges();
	}

	public static Canvas GetCanvas()
	{
		Modals instance = GetInstance();

		// Returns null while no instance has woken.
		return instance ? instance.GetComponentInParent<Canvas>() : null;
	}

	public static void Open(ModalWindow window)
	{
		Modals instance = GetInstance();

		// Requires an instance; the window's Open runs only after it has been parented here.
		window.transform.SetParent(instance.transform);
		window.ResetTransform();

		window.Open();

		UpdateChanges();
	}

	public static void UpdateChanges()
	{
		Modals instance = GetInstance();

		if(instance == null || instance._inputBlocker == null)
			return;

		bool isModal = IsThereBlockingModal();

		instance._inputBlocker.SetActive(isModal);

		// Example: with the blocker and three windows, childCount is 4 and the blocker goes to
		// index 2, just under the last window. With fewer than two children, index 0 is used.
		instance._inputBlocker.transform.SetSiblingIndex(Mathf.Max(0, instance.transform.childCount - 2));
	}

	public static bool IsThereBlockingModal()
	{
		// Only active children with a ModalWindow component are considered.
		foreach(Transform transform in GetInstance().transform)
		{
			ModalWindow window = transform.GetComponent<ModalWindow>();

			if(transform.gameObject.activeSelf && window != null && window.IsBlocking())
				return true;
		}

		return false;
	}

	public static bool IsThereAnyModal()
	{
		foreach(Transform transform in GetInstance().transform)
		{
			ModalWindow window = transform.GetComponent<ModalWindow>();

			if(transform.gameObject.activeSelf && window != null)
				return true;
		}

		return false;
	}

	void BreakModals()
	{
		if(transform.childCount == 0)
			return;

		// Only the last child, the topmost one, is broken; Break does nothing unless that window
		// is breakable.
		Transform child = transform.GetChild(transform.childCount-1);

		ModalWindow window = child.GetComponent<ModalWindow>();

		if(window != null)
		{
			window.Break();
		}
	}

	public void OnBreakModals()
	{
		BreakModals();
	}

	public static void ClearModals()
	{
		Modals instance = GetInstance();

		// The input blocker is kept wherever it stands. Children are detached before Destroy so the
		// child count drops at once.
		for(int i = instance.transform.childCount - 1; i >= 0; i --)
		{
			Transform child = instance.transform.GetChild(i);

			if(child.gameObject == instance._inputBlocker)
				continue;

			child.SetParent(null);
			Destroy(child.gameObject);
		}

		UpdateChanges();
	}

	public virtual void OnChangeResolution(Vector2 resolution)
	{
		// The container and the blocker both take the full resolution, so the blocker covers the
		// whole area.
		GetComponent<RectTransform>().sizeDelta = resolution;

		_inputBlocker.GetComponent<RectTransform>().sizeDelta = resolution;
	}
};
