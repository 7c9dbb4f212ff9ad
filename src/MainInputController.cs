/*
 * Turns pointer, drag, key and two-finger touch input into calls on the attached UIController. A
 * press becomes a click or a long click depending on how long it lasts. Dragging, leaving the area
 * or a second touch cancels the press. Update polls keys, touch gestures and a long-press timeout
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainInputController : GuiResolutionController, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	UIController _uiController = null;

	public void SetUIController(UIController uiController)
	{
		_uiController = uiController;
	}

	// IPointerDownHandler

	float _pointerPressedTime = 0f;
	bool _isPointerValid = false;

	/// <summary>
	/// Positive pointer ids are ignored, so only mouse buttons and the first touch start a press.
	/// The press time is read by OnPointerUp and Update.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		if(eventData.pointerId > 0)
			return;

		_pointerPressedTime = Time.time;
		_isPointerValid = true;
	}

	// IPointerUpHandler

	public void OnPointerUp(PointerEventData eventData)
	{
		if(eventData.pointerId > 0 || !_isPointerValid)
			return;

		// A release after 0.24 s counts as a long click, and a shorter one as a click. Update
		// fires a long click at 0.3 s and clears the press, so a held pointer reaches this branch
		// only between those two times.
		if(Time.time > _pointerPressedTime + 0.24000001F)
			OnClickLong(eventData.position);
		else
			OnClick(eventData);

		_isPointerValid = false;
	}

	// IPointerExitHandler

	public void OnPointerExit(PointerEventData eventData)
	{
		_isPointerValid = false;
	}

	/// <summary>
	/// Drags never count as clicks.
	/// </summary>
	void OnClick(PointerEventData eventData)
	{
		if(eventData.pointerId > 0 || _uiController == null)
			return;

		if(!eventData.dragging)
			_uiController.OnClick(eventData);
	}

	void OnClickLong(Vector3 position)
	{
		if(_uiController == null)
			return;

		_uiController.OnClickLong(position);
	}

	// IBeginDragHandler

	bool _isDragging = false;

	public void OnBeginDrag(PointerEventData eventData)
	{
		if(eventData.pointerId > 0 || _uiController == null)
			return;

		_uiController.OnBeginDrag(eventData);

		_isDragging = true;
	}

	// IDragHandler

	public void OnDrag(PointerEventData eventData)
	{
		if(!_isDragging || eventData.pointerId > 0 || _uiController == null)
			return;

		_uiController.OnDrag(eventData);

		// Moving the pointer cancels the pending press, so no click or long click follows the
		// drag.
		_isPointerValid = false;
	}

	// IEndDragHandler

	public void OnEndDrag(PointerEventData eventData)
	{
		_isDragging = false;
	}

	/// <summary>
	/// Two or more touches cancel any pending press and drag. With exactly two touches, zoom
	/// receives the change in finger distance, which is positive when the fingers pinch together.
	/// Rotation receives the signed angle the first finger turned about the midpoint.
	/// </summary>
	void OnUpdate()
	{
		if(Input.touchCount > 1)
		{
			_isPointerValid = false;
			_isDragging = false;
		}

		if(_uiController != null && Input.touchCount == 2)
		{
			Touch touchA = Input.GetTouch(0);
			Touch touchB = Input.GetTouch(1);

			Vector2 touchPrevA = touchA.position - touchA.deltaPosition;
			Vector2 touchPrevB = touchB.position - touchB.deltaPosition;

			float prevDistance = (touchPrevA - touchPrevB).magnitude;
			float actDistance = (touchA.position - touchB.position).magnitude;

			// Example: fingers that were 200 px apart and are now 150 px apart give 50.
			float deltaDistance = prevDistance - actDistance;

			_uiController.OnZoom(deltaDistance);

			// rotation

			Vector2 centerA = (touchA.position + touchB.position) * 0.5F;
			Vector2 centerB = (touchPrevA + touchPrevB) * 0.5F;

			Vector2 dirA = (touchA.position - centerA).normalized;
			Vector2 dirB = (touchPrevA - centerB).normalized;

			float angle = Vector2.SignedAngle(dirB, dirA);

			_uiController.OnRotation(angle);
		}
	}

	public void Update()
	{
		if(_uiController == null)
			return;

		if(Input.GetKeyUp(KeyCode.Delete))
			_uiController.OnKeyPressed(KeyCode.Delete);

		if(Input.GetKeyUp(KeyCode.Insert))
			_uiController.OnKeyPressed(KeyCode.Insert);

		OnUpdate();

		// A press held past 0.3 s fires a long click at the mouse position without waiting for
		// release. The press is then cleared, so OnPointerUp does nothing.
		if(_isPointerValid && Time.time > _pointerPressedTime + 0.3F)
		{
			OnClickLong(Input.mousePosition);
			_isPointerValid = false;
		}
	}
};
