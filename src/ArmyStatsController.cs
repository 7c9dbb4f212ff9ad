/*
 * Hosts a single unit stats window, created once in Awake, behind a blocker button whose click
 * closes that window. Open adds the close listener and activates both the blocker and this panel.
 * Close removes the same cached delegate and hides both, so each Open should be paired with a
 * Close to avoid stacking listeners. Clicking an army item while the panel is open swaps the unit
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmyStatsController : MonoBehaviour, IArmyAdapterListener
{
    public ArmyPanelController _armyPanel;
    public Button _blocker;

    UnitStatsWindow _statsWindow;

    UnityEngine.Events.UnityAction _listener;

    public void Awake()
    {
        // The lambda, passed as Create's second argument, hides the army panel's extended info.
        _statsWindow = UnitStatsWindow.Create(null, ()=>{_armyPanel.HideExtendedInfo();}, true);
        _statsWindow.transform.SetParent(transform);
        _statsWindow.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        gameObject.SetActive(false);

        // The delegate is cached once so that RemoveListener in Close receives the same instance
        // Open added.
        _listener = _statsWindow.Close;
    }

    public void OnClose()
    {
        _statsWindow.Close();
    }

    public void Open(UnitStats unit)
    {
        _blocker.onClick.AddListener(_listener);
        _blocker.gameObject.SetActive(true);
        gameObject.SetActive(true);
        _statsWindow.SetUnit(unit);
        _statsWindow.Open();
    }

    public void Close()
    {
        _blocker.onClick.RemoveListener(_listener);
        _blocker.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void OnClickItem(ArmyController.ArmyUnit unit, bool isLong)
    {
        _statsWindow.SetUnit(unit._desc);
    }

    public void OnDragStart(){}
    public void OnMoveUnit(ArmyController.ArmyUnit unit, int from, int to){}
    public void OnSwapUnits(ArmyController.ArmyUnit srcUnit, ArmyController.ArmyUnit dstUnit){}
}
