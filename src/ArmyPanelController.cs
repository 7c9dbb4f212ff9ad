/// <summary>
/// The selected army's slots. A stack of more than one moved onto an empty slot opens the split
/// bar over the emptied slot; the split bar hears of every other interaction and closes.
/// </summary>
public class ArmyPanelController : PanelController, IArmyAdapterListener {
	public ArmyAdapter _adapter;
	public SplitBarController _splitBar;
	public ArmyStatsController _stats;

	private bool _splitting;

	/// <summary>
	/// Without an army the panel hides.
	/// </summary>
	public void SetArmy(ArmyController army) {
		gameObject.SetActive(army);

		if (army) {
			_adapter.SetArmy(army, this, false);
		}
	}

	public ArmyController GetArmy() {
		return _adapter.GetArmy();
	}

	public void HideExtendedInfo() {
		_stats.Close();
	}

	/// <summary>
	/// The slots are filled again once a split is over, so a stack split off shows. Every move,
	/// swap and split ends here, so the kingdom panel follows them.
	/// </summary>
	public void HideSplitBar() {
		_splitBar.Hide();

		if (_splitting) {
			SetArmy(GetArmy());
		}

		_splitting = false;
		((WorldUIController)_gui).Refresh();
	}

	public void OnClickItem(ArmyController.ArmyUnit unit, bool isLong) {
		_splitBar.OnClickItem(unit, isLong);

		if (isLong) {
			_stats.Open(unit._desc);
		}
	}

	public void OnDragStart() {
		_splitBar.OnDragStart();
	}

	public void OnMoveUnit(ArmyController.ArmyUnit unit, int from, int to) {
		_splitBar.OnMoveUnit(unit, from, to);

		if (unit._desc._count > 1) {
			_splitting = true;
			_splitBar.Show(unit._desc, to, from);
		}
	}

	public void OnSwapUnits(ArmyController.ArmyUnit srcUnit, ArmyController.ArmyUnit dstUnit) {
		_splitBar.OnSwapUnits(srcUnit, dstUnit);
	}
}
