using UnityEngine;

/// <summary>
/// Blank placeholder art for the sprites the scripts load from Resources/Interfaces. Each path is
/// declared once; Resources.Load matches it case-insensitively, so "interfaces/facebookUp" and
/// "Interfaces/restartup" find the assets below.
/// </summary>
public static class Sprites {

	[Asset("Interfaces/playUp")]
	[Asset("Interfaces/playDown")]
	[Asset("Interfaces/optionsUp")]
	[Asset("Interfaces/optionsDown")]
	[Asset("Interfaces/facebookUp")]
	[Asset("Interfaces/facebookDown")]
	[Asset("Interfaces/yesUp")]
	[Asset("Interfaces/yesDown")]
	[Asset("Interfaces/noUp")]
	[Asset("Interfaces/noDown")]
	[Asset("Interfaces/musicOn")]
	[Asset("Interfaces/musicOff")]
	[Asset("Interfaces/soundOn")]
	[Asset("Interfaces/soundOff")]
	[Asset("Interfaces/menuUp")]
	[Asset("Interfaces/menuDown")]
	[Asset("Interfaces/closeUp")]
	[Asset("Interfaces/closeDown")]
	[Asset("Interfaces/restartUp")]
	[Asset("Interfaces/restartDown")]
	public static Sprite Interface (string path) {
		return Blank(path.Substring(path.LastIndexOf('/') + 1));
	}

	/// <summary>
	/// A blank sprite with the given name.
	/// </summary>
	public static Sprite Blank (string name) {
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}
}
