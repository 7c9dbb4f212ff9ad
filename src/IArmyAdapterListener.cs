/// <summary>
/// Hears taps, long presses, drags, and slot moves or swaps of army units.
/// </summary>
public interface IArmyAdapterListener {
	void OnClickItem(ArmyController.ArmyUnit unit, bool isLong);
	void OnDragStart();
	void OnMoveUnit(ArmyController.ArmyUnit unit, int from, int to);
	void OnSwapUnits(ArmyController.ArmyUnit src, ArmyController.ArmyUnit dst);
}
