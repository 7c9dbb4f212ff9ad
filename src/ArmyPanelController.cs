public class ArmyPanelController : PanelController {
	public ArmyController GetArmy() {
		throw new System.NotImplementedException();
	}

	public void HideExtendedInfo() {
		throw new System.NotImplementedException();
	}

	public void HideSplitBar() {
		throw new System.NotImplementedException();
	}
}
