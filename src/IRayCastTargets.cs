/// <summary>
/// Turns on or off whether its UI elements catch pointer raycasts.
/// </summary>
public interface IRayCastTargets {
	void SetRaycastTargets(bool enable);
}
