using UnityEngine;

/// <summary>
/// The sound prefabs under Resources/Sounds: an AudioSource with a blank half-second clip, and the
/// script that plays it (ButtonsSound for the menu click, InGameSounds for the rest).
/// </summary>
public static class Sounds {

	[Asset("Sounds/buttonClick")]
	public static GameObject ButtonClick (string path) {
		GameObject sound = Sound(path);
		sound.AddComponent<ButtonsSound>();
		return sound;
	}

	[Asset("Sounds/playerShoot")]
	[Asset("Sounds/playerReload")]
	[Asset("Sounds/botShoot")]
	[Asset("Sounds/ricoBullet")]
	[Asset("Sounds/grenadeExplosion")]
	[Asset("Sounds/missileFly")]
	[Asset("Sounds/trainExplosion")]
	public static GameObject InGameSound (string path) {
		GameObject sound = Sound(path);
		sound.AddComponent<InGameSounds>();
		return sound;
	}

	static GameObject Sound (string path) {
		string name = path.Substring(path.LastIndexOf('/') + 1);
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = 0.5f;

		GameObject sound = new GameObject(name);
		AudioSource source = sound.AddComponent<AudioSource>();
		source.clip = clip;
		// The scripts start the sound themselves, and only while sound is on.
		source.playOnAwake = false;
		return sound;
	}
}
