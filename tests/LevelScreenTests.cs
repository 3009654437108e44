/*
 * Exercises the screens around play: pausing with Escape, the pause menu's options and menu
 * buttons, the win and lost screens, and the loading screen between scenes. Tests build a Level,
 * run Host frames and tap named objects through Scenes, then check the spawned screen clones,
 * Time.timeScale, interface visibility, PlayerPrefs and the scene names collected in level.built.
 */
using UnityEngine;
using Xunit;

public class LevelScreenTests
{
	/// <summary>
	/// Escape followed by one frame; the same call toggles pause off again, and once a win or lost
	/// screen shows it opens nothing.
	/// </summary>
	internal static void Pause()
	{
		Host.Key(KeyCode.Escape);
		Host.Frame();
	}

	/// <summary>
	/// The loading screen must appear right after the tap, no scene may be requested before 0.5 s
	/// have passed, and then exactly the expected scene is.
	/// </summary>
	static void LoadsThroughTheLoadingScreen(Level level, string button, string scene)
	{
		Scenes.Tap(button);
		Assert.NotNull(Scenes.Find("LoadingScreen(Clone)"));
		Assert.Empty(level.built);
		Host.Run(0.5f);
		Assert.Equal(new[] { scene }, level.built);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EscapePausesAndHidesTheInterfaceAndEscapeOrCloseResumes()
	{
		Level level = new Level();
		GameObject target = PlayTests.Target(new Vector3(6, 1, 12));
		level.WalkToCover();
		level.ShootState();
		Host.Run(2);
		Pause();
		Assert.NotNull(Scenes.Find("PauseScreen(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(level.ui.activeSelf);
		// A tap while paused must not fire: bullets are still at 18 after resuming.
		Host.Tap(target);
		Host.Frame();
		Pause();
		Assert.Null(Scenes.Find("PauseScreen(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(level.ui.activeSelf);
		Host.Run(0.5f);
		Assert.Equal(18, level.control.bulletsPerWeapon[0]);
		Pause();
		// The close button resumes the game just as Escape does.
		Scenes.Tap("CloseButton");
		Assert.Null(Scenes.Find("PauseScreen(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(level.ui.activeSelf);
		Host.Tap(target);
		Host.Run(0.5f);
		Assert.True(level.control.bulletsPerWeapon[0] < 18);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseMenuLoadsTheTitleThroughTheLoadingScreen()
	{
		Level level = new Level();
		Host.Run(2);
		Pause();
		LoadsThroughTheLoadingScreen(level, "MenuButton", "TitleScreen");
	}

	[Fact]
	public void PauseOptionsSwitchAndSaveMusicAndSoundAndCloseOrEscapeBringThePauseButtonsBack()
	{
		new Level();
		Host.Run(2);
		Pause();
		// Container holds the pause buttons and is hidden while the options screen is open.
		GameObject buttons = Scenes.Find("Container");
		Scenes.Tap("OptionsButton");
		Assert.False(buttons.activeSelf);
		Assert.NotNull(Scenes.Find("OptionsInGameScreen(Clone)"));
		// Each tap toggles and saves the preference, and the button's sprite name switches between
		// On and Off.
		Scenes.Tap("MusicButton");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.StartsWith("musicOff", Scenes.Sprite("MusicButton"));
		Scenes.Tap("SoundButton");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.StartsWith("soundOff", Scenes.Sprite("SoundButton"));
		Scenes.Tap("SoundButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Scenes.Tap("CloseButton");
		Assert.True(buttons.activeSelf);
		Assert.Null(Scenes.Find("OptionsInGameScreen(Clone)"));
		// Reopening the options screen shows the saved state: music off, sound back on.
		Scenes.Tap("OptionsButton");
		Host.Frame();
		Assert.StartsWith("musicOff", Scenes.Sprite("MusicButton"));
		Assert.StartsWith("soundOn", Scenes.Sprite("SoundButton"));
		// Escape from the options screen closes it and returns to the pause buttons, and the game
		// stays paused.
		Pause();
		Assert.True(buttons.activeSelf);
		Assert.Null(Scenes.Find("OptionsInGameScreen(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WinScreenShowsOnceUnlocksTheNextLevelSavesItAndMenuLoadsTheTitle()
	{
		Level level = new Level(1, 1);
		Host.Frame();
		// A pause and resume happen before the win, and the win screen still appears only once.
		Pause();
		Host.Run(0.2f);
		Pause();
		Host.Run(0.6f);
		PlayTests.Shot(PlayTests.Body(level, 0, 0));
		Host.Run(0.5f);
		Assert.Single(Host.Active(), o => o.name == "WinScreen(Clone)");
		Assert.False(level.ui.activeSelf);
		// The arrays hold one entry per level, at index level - 1; winning level 1 unlocks the
		// entry at index 1.
		Assert.Equal(new[] { 0, 1, 0 }, PlayerPrefsX.GetIntArray("Levels"));
		Assert.Equal(new[] { 1, 0, 0 }, PlayerPrefsX.GetIntArray("LevelsFinished"));
		Assert.Equal(new[] { 19, 0, 0 }, PlayerPrefsX.GetIntArray("Waves"));
		Assert.Single(Host.Lines, "GA: GA_Design {event_id=Level:Level1}");
		string fps = Assert.Single(Host.Lines, l => l.StartsWith("GA: GA_Design {event_id=AverageFPS:"));
		// For "GA: GA_Design {event_id=AverageFPS:30}", splitting on ':' gives "30}" at index 2,
		// and trimming the brace leaves 30.
		Assert.InRange(float.Parse(fps.Split(':')[2].TrimEnd('}')), 29, 31);
		LoadsThroughTheLoadingScreen(level, "MenuButton", "TitleScreen");
	}

	[Fact]
	public void WinningTheLastLevelUnlocksNothingAndEscapeNoLongerPauses()
	{
		// Level 3 is the last array entry, so winning it unlocks nothing.
		Level level = new Level(1, 1, 3);
		Host.Frame();
		PlayTests.Shot(PlayTests.Body(level, 0, 0));
		Host.Run(0.1f);
		Pause();
		Assert.Null(Scenes.Find("PauseScreen(Clone)"));
		Assert.Equal(new[] { 0, 0, 0 }, PlayerPrefsX.GetIntArray("Levels"));
		Assert.Equal(new[] { 0, 0, 1 }, PlayerPrefsX.GetIntArray("LevelsFinished"));
		Assert.Equal(new[] { 0, 0, 12 }, PlayerPrefsX.GetIntArray("Waves"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LostScreenShowsOnGameOverAndRestartsTheLevelOrGoesToTheMenu()
	{
		// Each pass builds a fresh Level, which resets the scene, to try one button; restarting
		// level 2 expects the scene name "Level2".
		foreach (string[] choice in new[] { new[] { "RestartButton", "Level2" }, new[] { "MenuButton", "TitleScreen" } })
		{
			Level level = new Level(3, 2, 2);
			Host.Frame();
			PlayTests.Shot(level.player, true, 100);
			Host.Run(0.1f);
			Assert.True(level.control.gameOver);
			Assert.Single(Host.Active(), o => o.name == "LostScreen(Clone)");
			Assert.False(level.ui.activeSelf);
			Pause();
			Assert.Null(Scenes.Find("PauseScreen(Clone)"));
			LoadsThroughTheLoadingScreen(level, choice[0], choice[1]);
		}
	}
}
