/// <summary>
/// The GameUIController of a manual battle.
/// </summary>
public class BattleUIController : GameUIController {
}
