using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stats of one stack. Inside ArmyStatsController it is made once and kept across closes.
/// </summary>
public class UnitStatsWindow : CallbackWindow
{
	public Text _count;
	public Text _lives;
	public Text _attack;
	public Text _defense;
	public Text _magicResist;
	public Text _moves;
	public Text _passives;

	public static UnitStatsWindow Create(UnitStats unit, CallbackWindow.Callback onClose, bool breakable)
	{
		UnitStatsWindow window = CreateModal<UnitStatsWindow>("unitStatsWindowPrefab");

		window._callback.Add(onClose);
		window._breakable = breakable;

		// ArmyStatsController makes its window before it has a unit to show.
		if(unit != null)
			window.SetUnit(unit);

		return window;
	}

	public void SetUnit(UnitStats unit)
	{
		_mainText.text = unit.Name;
		_count.text = unit.GetCount().ToString();
		_lives.text = unit._lives + " / " + unit._maxLives;
		_attack.text = unit._rangedAttack > 0 ? unit._meeleAttack + " / " + unit._rangedAttack + " ranged" : unit._meeleAttack.ToString();
		_defense.text = unit._defense.ToString();
		// Magic resist is a fraction, so 0.25 shows as 25%.
		_magicResist.text = (int) (unit._magicResist * 100F) + "%";
		_moves.text = unit.GetMoves() + " / " + unit.GetMaxMoves();
		_passives.text = string.Join(", ", unit.Passives.ConvertAll(passive => passive.Name));
	}

	/// <summary>
	/// The window inside ArmyStatsController is only hidden with it, so its next Open shows it again.
	/// </summary>
	protected override void Destroy()
	{
		if(!transform.parent || !transform.parent.GetComponent<ArmyStatsController>())
			base.Destroy();
	}
};
