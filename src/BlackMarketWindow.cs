/*
 * Shop modal for a market's artifacts. Each market entry maps to the slot at the same index, and a
 * successful purchase redraws every slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlackMarketWindow : ModalWindow
{
	private BlackMarketController _market;
	private ArmyController _customer;

	/// <summary>
	/// One shop slot's widgets. Serializable lets Unity fill the list in the inspector.
	/// </summary>
	[System.Serializable]
	public struct UIArtefactSlot
	{
		public Text _price;
		public GameObject _ribbon;
		public Transform _slot;
    };

    public List<UIArtefactSlot> _slots;

	public static BlackMarketWindow Create(BlackMarketController market, ArmyController customer)
	{
		BlackMarketWindow window = CreateModal<BlackMarketWindow>("blackMarketWindowPrefab");

		window._market = market;
		window._customer = customer;

		window.UpdateArtifacts();

		return window;
	}

	/// <summary>
	/// Walks the artifacts alongside _slots by index, so _slots needs at least as many entries as
	/// the market returns. A null entry leaves its slot empty, with price and ribbon hidden. Old
	/// children are destroyed on each pass, so repeated calls don't stack items.
	/// </summary>
	private void UpdateArtifacts()
	{
		int i = 0;

		var artifacts = _market.GetArtifacts();

		foreach(Artifact artifact in artifacts)
		{
			// slot is a copy of the struct, but its fields refer to the same scene objects, so the
			// edits still reach the UI.
			UIArtefactSlot slot = _slots[i];

			bool isArtefact = artifact != null;

			slot._price.gameObject.SetActive(isArtefact);
			slot._ribbon.SetActive(isArtefact);

			UnityHelper.DestroyChildren(slot._slot);

			if(isArtefact)
			{
				int artifactPrice = _market.GetArtifactPrice(artifact);

				slot._price.text = artifactPrice.ToString();

				Modal.ArtifactItem.Create(
					slot._slot, artifact, artifactPrice, delegate()
					{
						OnBuy(artifact, slot._price.gameObject);
					});
			}

			i ++;
		}
	}

	/// <summary>
	/// If the purchase fails, the price label plays the insufficient-resources effect and nothing
	/// is redrawn.
	/// </summary>
	private void OnBuy(Artifact artifact, GameObject price)
	{
		if(_market.BuyArtifact(artifact, _customer))
		{
			UpdateArtifacts();
		}
		else
		{
            FX.IntervalEffect.Create<FX.InsufficientResourcesEffect>(price);
        }
	}
};
