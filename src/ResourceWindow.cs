/*
 * Reward window with two creators. The treasure creator shows a gold amount and an artifact icon,
 * and the scroll creator shows a spell name and icon. Both register the close callback and play
 * the event sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceWindow : TextWindow
{
	public Image _image;

	public static ResourceWindow CreateTreasure(int gold, Artifact artifact, CallbackWindow.Callback callback = null)
	{
		ResourceWindow window = CreateModal<ResourceWindow>("resourceTreasureWindowPrefab");

		window._text.text = gold.ToString();

		// The artifact item becomes a child of the image and gets no click callback.
		Modal.ArtifactItem.Create(window._image.transform, artifact, 0, null);

		window._callback.Add(callback);

		AudioManager.Play(AudioManager.Track.Event);

		return window;
	}

	public static ResourceWindow CreateScroll(MagicAbility spell, CallbackWindow.Callback callback)
	{
		ResourceWindow window = CreateModal<ResourceWindow>("resourceScrollWindowPrefab");

		window._mainText.text = spell.Name;
		// The label is the same whatever the spell.
		window._text.text = "Damage Spell";
			
		window._callback.Add(callback);

		Modal.SpellItem.Create(window._image.transform, spell);

		AudioManager.Play(AudioManager.Track.Event);

		return window;
	}
};
