/// <summary>
/// Base class whose OnUpdate does nothing unless overridden.
/// </summary>
public class MissionScript {

    public virtual void OnUpdate() {
    }
}
