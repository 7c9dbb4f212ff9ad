/*
 * Builds a draggable army unit icon from a prefab and tells taps from long presses. Create wires
 * up the icon, count text and per-item material copies. Each Update then redraws the graphics and,
 * once a press has lasted over 0.3 seconds, calls the adapter's long-click and clears the press
 * time. A release within 0.3 seconds that is not a drag counts as a click. Starting a drag also
 * clears the press time, so a drag never turns into a long press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ArmyPanel
{

public class UnitItem : DragAndDrop.Item, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    ArmyController.ArmyUnit _unit;

    Image _icon;
    Material _backgroundMaterial;
    Text _count;
    ArmyAdapter _adapter;
    bool _enableActivation;

    /// <summary>
    /// -1 means no press is pending; Update and OnPointerUp both test against it.
    /// </summary>
    float _pointerPressedTime = -1;

	public static UnitItem Create(ArmyController.ArmyUnit unit, Transform parent, ArmyAdapter adapter = null, bool enableActivation = false)
	{
		var go = UnityHelper.CreatePrefab("gui/armyPanel/unitPrefab", parent);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		var item = go.GetComponent<UnitItem>();
		item._icon = item.transform.Find("icon").GetComponent<Image>();
		item._icon.sprite = UnityHelper.LoadSprite("icons/units/" + unit._desc.Name);

		item._count = item.transform.Find("count").GetComponent<Text>();

		var background = item.transform.Find("shield").GetComponent<Image>();
		// Copying both materials lets this item change its color without tinting other items that
		// share the prefab's material.
		item._icon.material = new Material(item._icon.material);
		background.material = item._backgroundMaterial = new Material(background.material);
		item._unit = unit;
        item._adapter = adapter;
        item._enableActivation = enableActivation;
		item.UpdateGraphics();

		return item;
	}

	public ArmyController.ArmyUnit GetUnit()
	{
		return _unit;
	}

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        _pointerPressedTime = -1;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _pointerPressedTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // No click when the long press already fired and reset the time to -1.
        if( ! eventData.dragging && Time.time < _pointerPressedTime + 0.3f)
            OnClick();
        _pointerPressedTime = -1;
    }

    public void OnClick()
    {
        if(_enableActivation)
            _adapter.ClickItem(_unit);
        else
            Modals.Open(UnitStatsWindow.Create(_unit._desc, null, true));
    }

    private void UpdateGraphics()
    {
        bool greyed = _enableActivation && !_unit._isActive;
        _icon.material.SetColor("_Color", greyed ? Color.gray : Color.white);
        _backgroundMaterial.color = greyed ? Color.gray : Color.white;

        // Active items are drawn at 1.1 scale so they stand out from greyed ones; this overrides
        // the unit scale set in Create.
        transform.localScale = greyed ? Vector3.one : new Vector3(1.1f, 1.1f, 1.1f);
        // The count label appears only for stacks of more than one.
        _count.gameObject.SetActive(_unit._desc.GetCount() > 1);
        _count.text = _unit._desc.GetCount().ToString();
    }

    public void Update()
    {
        if(_unit == null)
            return;

        UpdateGraphics();

        // E.g. a press at 2.0 fires on the first frame after 2.3, and only if the pointer is still
        // down and no drag has started.
        if(_pointerPressedTime > 0 && Time.time > _pointerPressedTime + 0.3f)
        {
            if(_adapter != null)
                _adapter.OnLongClick(this);
            _pointerPressedTime = -1;
        }
    }
}

}
