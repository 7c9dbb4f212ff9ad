/*
 * Reward summary modal showing gold, experience and an optional artifact.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardModal : ModalWindow
{
	public Text _gold;
	public Text _experience;
	public Transform _slots;

	public static ModalWindow Create(Reward reward, int experience)
	{
		RewardModal window = CreateModal<RewardModal>("rewardModalPrefab");

		window._gold.text = reward.GetGold().ToString();
		window._experience.text = experience.ToString();
		// The experience row is hidden when experience is zero. The victory window instead ties
		// this row to a living hero.
		window._experience.transform.parent.gameObject.SetActive(experience != 0);

		Artifact artifact = reward.GetArtifact();

		if(artifact != null)
		{
			Modal.ArtifactItem.Create(window._slots, artifact, 0, null);
		}

		return window;
	}
};
