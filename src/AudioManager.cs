using UnityEngine;

/// <summary>
/// Plays the game's sounds; each track's clip is loaded from Resources/sounds by the track's name.
/// </summary>
public static class AudioManager {
	public enum Track { None, Event, LevelUp, Wrong, Notification, NotificationClose }

	public static void Play(Track track) {
		if (track == Track.None) {
			return;
		}

		var clip = Resources.Load("sounds/" + track, typeof(AudioClip)) as AudioClip;
		AudioSource.PlayClipAtPoint(clip, Vector3.zero);
	}
}
