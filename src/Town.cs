/// <summary>
/// What a town builds and hires, as EventController reports it.
/// </summary>
public static class Town {

	public class Construction {
		public string _title;
	}

	public class Unit {
		public string _name;
	}
}
