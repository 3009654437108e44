using UnityEngine;

/// <summary>
/// The screen prefabs under Resources/Interfaces. Each holds the script, children, tags and wired
/// fields its scripts look up, and nothing more. A button is a SpriteRenderer with its up sprite
/// and a BoxCollider; backgrounds, texts and highlights have no collider, so taps reach the
/// buttons. Taps are raycasts from a perspective camera (fov 60, 16:9); at a depth d the view
/// spans x within +-1.026 d and y within +-0.577 d, and buttons are placed inside that, apart
/// from every other button that can be on screen with them.
/// </summary>
public static class Interfaces {

	/// <summary>
	/// The loading screens hold only the LoadingAnimation, which puts the screen at pos (in front
	/// of the camera), waits there for timeToStay and then loads the pending scene.
	/// </summary>
	[Asset("Interfaces/PreloadingScreen")]
	[Asset("Interfaces/LoadingScreen")]
	public static GameObject LoadingScreen (string path) {
		GameObject screen = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		screen.AddComponent<LoadingAnimation>().pos = new Vector3(0, 0, 1);
		return screen;
	}

	/// <summary>
	/// The title menu. The scene puts it at (0, 0, 1) before the camera and the level select's
	/// Escape at the camera itself (local (0, 0, 0)), so the buttons sit one unit further in:
	/// at depth 2 or 1, in the lower part of the screen, below the options screen's buttons; the
	/// logo and the more-games button sit between the two rows. FB holds the facebook link.
	/// </summary>
	[Asset("Interfaces/TitlePrefab")]
	public static GameObject TitlePrefab () {
		GameObject title = new GameObject("TitlePrefab");
		title.AddComponent<TitleScreenScript>();

		Button("OptionsButton", "optionsButton", title, new Vector3(-0.6f, -0.4f, 1), 0.3f, 0.2f, "Interfaces/optionsUp");
		Button("PlayButton", "playButton", title, new Vector3(0, -0.4f, 1), 0.3f, 0.2f, "Interfaces/playUp");
		Button("FacebookButton", "facebookButton", title, new Vector3(0.6f, -0.4f, 1), 0.3f, 0.2f, "Interfaces/facebookUp");
		Part("FB", title, Vector3.zero).AddComponent<FbButton>();
		Button("Logo", "logo", title, new Vector3(-0.6f, 0.05f, 1), 0.3f, 0.2f, Sprites.Blank("logo")).AddComponent<LogoScript>();
		MoreGames(title, new Vector3(0.6f, 0.05f, 1), "title");
		return title;
	}

	/// <summary>
	/// The title's options, scaled by 0.1378683 at one unit before the camera (the view spans
	/// about +-7.4 by +-4.2 local units); its buttons are in the upper half, clear of the title's.
	/// </summary>
	[Asset("Interfaces/optionsScreen")]
	public static GameObject OptionsScreen () {
		GameObject options = new GameObject("optionsScreen");

		Button("MusicButton", "musicButton", options, new Vector3(-2, 2, 0), 2, 1.2f, "Interfaces/musicOn");
		Button("SoundButton", "soundButton", options, new Vector3(2, 2, 0), 2, 1.2f, "Interfaces/soundOn");
		Button("CloseButton", "closeButton", options, new Vector3(5, 3, 0), 1.2f, 1.2f, "Interfaces/closeUp");
		return options;
	}

	/// <summary>
	/// The level select, scaled like the options screen: a column per level with its restart
	/// button on top, the level button, and under it the waves and medals texts; the red highlight
	/// sits behind the level button, hidden (alpha 0) until hovered. The tutorial arrow starts
	/// hidden under the first level.
	/// </summary>
	[Asset("Interfaces/LevelSelectPrefab")]
	public static GameObject LevelSelectPrefab () {
		GameObject levelSelect = new GameObject("LevelSelectPrefab");
		LevelSelectScreen screen = levelSelect.AddComponent<LevelSelectScreen>();
		screen.nrOfWaves = new int[] { 19, 12, 12 };
		screen.levelsButtons = new GameObject[3];
		screen.bars = new GameObject[3];
		screen.medalsText = new GameObject[3];
		screen.redSprites = new GameObject[3];
		screen.restartButtons = new GameObject[3];

		for (int i = 0; i < 3; i++) {
			string level = "Level" + (i + 1).ToString();
			float x = (i - 1) * 4.5f;

			screen.redSprites[i] = Part(level + "Red", levelSelect, new Vector3(x, 0.5f, 0.01f));
			screen.redSprites[i].AddComponent<SpriteRenderer>().sprite = Sprites.Blank("red");
			screen.redSprites[i].GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);

			screen.levelsButtons[i] = Button(level + "Button", "selectLevel" + (i + 1).ToString(), levelSelect, new Vector3(x, 0.5f, 0), 3, 3, Sprites.Blank(level));

			screen.bars[i] = Part(level + "Waves", levelSelect, new Vector3(x, -1.6f, 0));
			screen.bars[i].AddComponent<TextMesh>();

			screen.medalsText[i] = Part(level + "Medals", levelSelect, new Vector3(x, -2.4f, 0));
			screen.medalsText[i].AddComponent<TextMesh>();

			screen.restartButtons[i] = Button(level + "RestartButton", "restartLevel" + (i + 1).ToString(), levelSelect, new Vector3(x, 3, 0), 1.6f, 1, "Interfaces/restartUp");
		}

		screen.arrow = Part("Arrow", levelSelect, new Vector3(-4.5f, -3.3f, 0));
		screen.arrow.AddComponent<SpriteRenderer>().sprite = Sprites.Blank("arrow");
		screen.arrow.SetActive(false);
		return levelSelect;
	}

	/// <summary>
	/// The pause screen, unscaled at one unit before the camera. Its buttons are in a Container
	/// the in-game options hide; they keep clear of those options' buttons all the same.
	/// </summary>
	[Asset("Interfaces/PauseScreen")]
	public static GameObject PauseScreen () {
		GameObject pause = new GameObject("PauseScreen");
		PauseScreenScript script = pause.AddComponent<PauseScreenScript>();

		GameObject container = Part("Container", pause, Vector3.zero);
		script.interfaceContainer = container;
		script.menuButton = Button("MenuButton", "menuButton", container, new Vector3(-0.25f, -0.25f, 0), 0.3f, 0.2f, "Interfaces/menuUp");
		script.optionsButton = Button("OptionsButton", "optionsButton", container, new Vector3(0.25f, -0.25f, 0), 0.3f, 0.2f, "Interfaces/optionsUp");
		script.closeButton = Button("CloseButton", "closeButton", container, new Vector3(0.85f, 0.42f, 0), 0.2f, 0.2f, "Interfaces/closeUp");
		MoreGames(container, new Vector3(-0.85f, 0.42f, 0), "game");
		return pause;
	}

	/// <summary>
	/// The in-game sound settings, put at the pause screen's place by the pause screen.
	/// </summary>
	[Asset("Interfaces/OptionsInGameScreen")]
	public static GameObject OptionsInGameScreen () {
		GameObject options = new GameObject("OptionsInGameScreen");
		options.AddComponent<SoundSettingsScreen>();

		Button("MusicButton", "musicButton", options, new Vector3(-0.25f, 0.15f, 0), 0.3f, 0.2f, "Interfaces/musicOn");
		Button("SoundButton", "soundButton", options, new Vector3(0.25f, 0.15f, 0), 0.3f, 0.2f, "Interfaces/soundOn");
		Button("CloseButton", "closeSoundSettingsButton", options, new Vector3(0.85f, 0.15f, 0), 0.2f, 0.2f, "Interfaces/closeUp");
		return options;
	}

	/// <summary>
	/// The win screen, unscaled at one unit before the camera.
	/// </summary>
	[Asset("Interfaces/WinScreen")]
	public static GameObject WinScreen () {
		GameObject win = new GameObject("WinScreen");
		win.AddComponent<WinScreenScript>();

		Button("MenuButton", "menuButton", win, new Vector3(0, -0.25f, 0), 0.3f, 0.2f, "Interfaces/menuUp");
		MoreGames(win, new Vector3(-0.85f, 0.42f, 0), "win");
		return win;
	}

	/// <summary>
	/// The lost screen, unscaled at one unit before the camera.
	/// </summary>
	[Asset("Interfaces/LostScreen")]
	public static GameObject LostScreen () {
		GameObject lost = new GameObject("LostScreen");
		LostScreenScript script = lost.AddComponent<LostScreenScript>();

		script.restartButton = Button("RestartButton", "restartButton", lost, new Vector3(-0.25f, -0.25f, 0), 0.3f, 0.2f, "Interfaces/restartUp");
		script.menuButton = Button("MenuButton", "menuButton", lost, new Vector3(0.25f, -0.25f, 0), 0.3f, 0.2f, "Interfaces/menuUp");
		MoreGames(lost, new Vector3(-0.85f, 0.42f, 0), "lost");
		return lost;
	}

	/// <summary>
	/// A screen's more-games button; page picks the link it opens.
	/// </summary>
	static void MoreGames (GameObject parent, Vector3 localPosition, string page) {
		MoreGamesScript script = Button("MoreGamesButton", "moreGames", parent, localPosition, 0.3f, 0.2f, Sprites.Blank("moreGamesUp")).AddComponent<MoreGamesScript>();
		script.onUp = script.GetComponent<SpriteRenderer>().sprite;
		script.onDown = Sprites.Blank("moreGamesDown");
		script.moreGames = page;
	}

	/// <summary>
	/// A child at the given local position of parent.
	/// </summary>
	static GameObject Part (string name, GameObject parent, Vector3 localPosition) {
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		part.transform.localPosition = localPosition;
		return part;
	}

	/// <summary>
	/// A button: its up sprite and a thin box collider of width by height (local units) around
	/// its centre.
	/// </summary>
	static GameObject Button (string name, string tag, GameObject parent, Vector3 localPosition, float width, float height, string sprite) {
		return Button(name, tag, parent, localPosition, width, height, Resources.Load<Sprite>(sprite));
	}

	static GameObject Button (string name, string tag, GameObject parent, Vector3 localPosition, float width, float height, Sprite sprite) {
		GameObject button = Part(name, parent, localPosition);
		button.tag = tag;
		button.AddComponent<SpriteRenderer>().sprite = sprite;
		button.AddComponent<BoxCollider>().size = new Vector3(width, height, 0.05f);
		return button;
	}
}
