/*
 * Builds the victory modal on top of the defeat window's loss slots, and adds gold, experience and
 * an optional artifact reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleVictoryWindow : BattleDefeatWindow
{
	public Text _lossesText;

	public Transform _rewardSlots;
	public Text _gold;
	public Text _experience;

	public static BattleVictoryWindow Create(ArmyController army, ArmyController enemyArmy, Reward reward, int experience)
	{
		BattleVictoryWindow window = CreateModal<BattleVictoryWindow>("battleVictoryWindowPrefab");

		bool isLosses = window.SetArmy(army);

		window._mainText.text = "You have won agains " + GetEnemyArmyName(enemyArmy) + ".";
		// The _lossesText object is shown only when no unit lost anyone.
		window._lossesText.gameObject.SetActive(!isLosses);

		UnitStats hero = army.GetHero();
		// The experience row is shown only when the army has a living hero.
		bool isHero = hero != null && !hero.IsDead();

		window._gold.text = reward.GetGold().ToString();
		window._experience.text = experience.ToString();
		window._experience.transform.parent.gameObject.SetActive(isHero);

		Artifact artifact = reward.GetArtifact();

		if(artifact != null)
		{
			Modal.ArtifactItem.Create(window._rewardSlots, artifact, 0, null);
		}

		return window;
	}
}
