/*
 * Shows a split slider under a target slot to divide a unit stack between two army positions. A
 * blocker behind it hides the slider through the army panel. Each slider change asks the army to
 * split the stack by the count moved off the slider's value. Any item click, drag, move or swap in
 * the army calls the same cached hide listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplitBarController : MonoBehaviour, IArmyAdapterListener
{
    public ArmyPanelController _armyPanel;
    public Button _blocker;

    ArmyPanel.SplitBar _bar;
    UnityEngine.Events.UnityAction _listener;

    UnitStats _unit;
    int _fromIndex;
    int _toIndex;

    void Awake()
    {
        _bar = transform.GetComponentInChildren<ArmyPanel.SplitBar>();
        _listener = _armyPanel.HideSplitBar;
    }

    public void Show(UnitStats unit, int from, int to)
    {
        _unit = unit;
        _fromIndex = from;
        _toIndex = to;

        _blocker.onClick.AddListener(_listener);
        _blocker.gameObject.SetActive(true);
        // Children of this object line up with army slot indices; x is reset to center the bar,
        // while y is kept.
        _bar.transform.SetParent(transform.GetChild(_toIndex));
        _bar.transform.localPosition = new Vector3(0, _bar.transform.localPosition.y, 0);

        _bar.SetCount(unit._count);
        _bar.Show();
    }

    public void Hide()
    {
        _blocker.onClick.RemoveListener(_listener);
        _blocker.gameObject.SetActive(false);
        _bar.Hide();
    }

    public void OnValueChange()
    {
        // The bar starts at the full count, so the first size is 0; e.g. a stack of 10 with the
        // slider at 7 gives size 3.
        int size = _unit._count - _bar.GetCount();

        ArmyController army = _armyPanel.GetArmy();
        army.SplitUnits(_toIndex, _fromIndex, size);
    }

    void OnHide(){}
    public void OnClickItem(ArmyController.ArmyUnit unit, bool isLong)
    {
        _listener();
    }

    public void OnDragStart()
    {
        _listener();
    }

    public void OnMoveUnit(ArmyController.ArmyUnit unit, int from, int to)
    {
        _listener();
    }

    public void OnSwapUnits(ArmyController.ArmyUnit srcUnit, ArmyController.ArmyUnit dstUnit)
    {
        _listener();
    }
}
