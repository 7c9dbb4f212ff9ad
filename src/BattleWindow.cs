/*
 * Pre-battle modal. Create stores both armies, the game and the retreat hex. OnAutomatic, OnManual
 * and OnRetreat each act on these stored values and then close the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleWindow : ModalWindow
{
	private ArmyController _attacker;
	private ArmyController _defender;

	private GameController _game;

	private HexagonController _retreatHex;

	public ArmyAdapter _adapter;

	public static BattleWindow Create(GameController game, ArmyController attacker, ArmyController defender, HexagonController retreatHex)
	{
		BattleWindow window = UnityHelper.CreatePrefab("gui/modals/battleWindowPrefab").GetComponent<BattleWindow>();

		window._game = game;
		window._attacker = attacker;
		window._defender = defender;

		window._retreatHex = retreatHex;

		// The displayed enemy is the defender, unless a human defends against a non-human
		// attacker; in that case the attacker is shown. chance is then flipped to the human side,
		// so a 0.7 attacker victory chance becomes 30.
		ArmyController enemy = defender;
		float chance = 100F * ArmyController.VictoryChance(attacker, defender);

		if(defender.GetOwner().IsHuman() && !attacker.GetOwner().IsHuman())
		{
            chance = 100F - chance;
            enemy = attacker;
        }

		window._mainText.text = "Battle agains " + enemy.GetOwner().name + ".";
		window._adapter.SetArmy(enemy, null, false);

		AudioManager.Play(AudioManager.Track.Event);

		return window;
	}

	public void OnAutomatic()
	{
		// The battle is resolved first, and OnBattleEnd and the world UI refresh then run on the
		// resolved armies.
		WorldUIController.AutoResolveBattle(_attacker, _defender);

		_game.OnBattleEnd(_attacker, _defender);
		_game._worldUI.Refresh();

		Close();
	}

	public void OnManual()
	{
		_game.StartBattle(_attacker, _defender);

		Close();
	}

	public void OnRetreat()
	{
		EventController.OnUnitMoved(_attacker, _retreatHex, false);
		Close();
	}
};
