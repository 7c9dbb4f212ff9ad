/*
 * Artifact hint with a price. OnBuy runs the given callback and then closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal
{
	public class BuyableHintModal : HintModal
	{
        public Text _price;

        public Callback _callback;

		public static BuyableHintModal CreateArtifact(Artifact artifact, Sprite sprite, int price, Callback callback)
		{
			// The prefab must carry a BuyableHintModal. Otherwise the as-cast gives null and the
			// next lines throw.
			BuyableHintModal modal = HintModal.Create("artifactBuyPrefab", artifact.GetTitle(), artifact.GetInfo(), sprite, Vector2.zero) as BuyableHintModal;

			modal._callback = callback;

			modal._price.text = price.ToString();

			return modal;
		}

		public void OnBuy()
		{
			if(_callback != null)
				_callback();
		
			Close();
		}
	};
}
