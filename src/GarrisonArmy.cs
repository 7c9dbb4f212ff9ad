/// <summary>
/// The garrison of a town: a child of the town, owned by whoever owns the town.
/// </summary>
public class GarrisonArmy : ArmyController {

	public TownController GetTown() {
		return transform.parent.GetComponent<TownController>();
	}

	public override PlayerController GetOwner() {
		return GetTown().GetOwner();
	}
}
