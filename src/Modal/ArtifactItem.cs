/*
 * An artifact icon with two modes. With a buy callback, a click opens a buyable hint with the
 * price and the callback; without one, it opens a plain artifact hint at the icon's centre.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal {
	public class ArtifactItem : HintableItem {
		private Artifact _artifact;
		private Image _image;
		private int _price;
		protected Callback _buyCallback;

		public static ArtifactItem Create(Transform slot, Artifact artifact, int price = 0, Callback clickCallback = null) {
			var item = UnityHelper.CreatePrefab(
				"gui/modals/artifactItemPrefab", slot
			).GetComponent<ArtifactItem>();

			item._artifact = artifact;

			item._buyCallback = clickCallback;

			// A price of zero or less falls back to the artifact's own price, so Create(slot, a)
			// uses a.GetPrice() while Create(slot, a, 50) uses 50.
			item._price = (price > 0) ? price : artifact.GetPrice();

			item._image = item.GetComponent<Image>();

			item._image.sprite = Resources.Load(
				"icons/artifacts/" + artifact.Name, typeof(Sprite)
			) as Sprite;

			return item;
		}

		public void OnClick() {	
			if (_buyCallback != null) {
				Modals.Open(BuyableHintModal.CreateArtifact(_artifact, _image.sprite, _price, _buyCallback));
			} else {
				var position = GetPositionOnCanvas(transform, new Vector2(0.5f, 0.5f));

				Modals.Open(HintModal.CreateArtifact(_artifact, _image.sprite, position));
			}
		}
	}
}
