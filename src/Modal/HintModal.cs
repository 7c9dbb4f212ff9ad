/*
 * Base for small info modals. The static creators load a prefab, fill the title, info and icon,
 * and store a position that ResetTransform applies after the base reset. Opening and closing play
 * notification sounds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modal
{
	public class HintModal : ModalWindow
	{
		public Text _infoText;
		public Image _icon;

		/// <summary>
		/// Set as localPosition in ResetTransform, which Modals.Open calls when it parents the
		/// modal.
		/// </summary>
		protected Vector2 _anchoredPosition;

		/// <summary>
		/// CreateModal&lt;HintModal&gt; returns the prefab's HintModal component. Subclasses get
		/// their own type back through an as-cast on this result.
		/// </summary>
		protected static HintModal Create(string prefabName, string mainText, string infoText, Sprite sprite, Vector2 anchoredPosition)
		{
			HintModal modal = CreateModal<HintModal>(prefabName);

			modal._mainText.text = mainText;
			modal._infoText.text = infoText;
			modal._icon.sprite = sprite;

			modal._anchoredPosition = anchoredPosition;

			return modal;
		}

		public override void Open()
		{
			base.Open();

			AudioManager.Play(AudioManager.Track.Notification);
		}

		public override void Close()
		{
			base.Close();

			AudioManager.Play(AudioManager.Track.NotificationClose);
		}

		public static HintModal CreateArtifact(Artifact artifact, Sprite sprite, Vector2 position)
		{
			return Create("artifactHintPrefab", artifact.GetTitle(), artifact.GetInfo(), sprite, position);
		}
		
		public static HintModal CreateAbility(PassiveAbility ability, Sprite sprite, Vector2 position)
		{
			return Create("abilityHintPrefab", ability.Name, ability.GetInfo(), sprite, position);
		}

		/// <summary>
		/// Generic hint that uses the ability prefab with texts supplied by the caller.
		/// </summary>
		public static HintModal Create(string title, string info, Sprite sprite, Vector2 position)
		{
			return Create("abilityHintPrefab", title, info, sprite, position);
		}

		public override void ResetTransform()
		{
			base.ResetTransform();

			// Replaces the base's zero position; the scale stays reset to one.
			transform.localPosition = _anchoredPosition;
		}
	};
}
