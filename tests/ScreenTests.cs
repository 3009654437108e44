/*
 * Tests of the menus from preloader to level select: the title buttons, options toggles, click
 * sounds, lock and restart rules and the text command interface. Each test starts from
 * Scenes.First, which goes through the preloader, or Scenes.Title, which opens the title directly.
 * It then moves the pointer or taps objects one frame at a time and reads sprite names, alphas,
 * TextMesh text and PlayerPrefs. The helpers Hover, Alpha and LevelSelect wrap the common steps of
 * pointing at an object, reading a sprite's alpha and opening the level select with chosen saved
 * progress.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void PreloaderShowsTenSecondsThenLoadsTheTitle()
	{
		Scenes.First();
		Host.Frame();
		Assert.NotNull(Scenes.Find("PreloadingScreen(Clone)"));
		// At 9.5 s no level has loaded yet; by 10.5 s the title has loaded, and General carries
		// over into it.
		Host.Run(9.5f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(1f);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Host.Frame();
		Assert.NotNull(Scenes.Find("PlayButton"));
		Assert.NotNull(Scenes.Find("General"));
		Assert.Empty(Host.Errors);
	}

	static void Hover(string name)
	{
		// The object's world position is turned into a screen point with the main camera, and a
		// frame runs so the hover response can update.
		Host.Pointer(Camera.main.WorldToScreenPoint(Scenes.Find(name).transform.position));
		Host.Frame();
	}

	/// <summary>
	/// Alpha tells open levels (1) from locked ones (0.5) and shows the red hover highlight (1 on,
	/// 0 off).
	/// </summary>
	static float Alpha(string name) { return Scenes.Find(name).GetComponent<SpriteRenderer>().color.a; }

	// The level select opened from the title, with these saved levels, waves and medals.
	static void LevelSelect(int[] levels = null, int[] waves = null, int[] medals = null)
	{
		Scenes.Title();
		// Progress is saved only when `levels` is given, so calling this with no arguments gives a
		// first run with no saved data.
		if (levels != null)
		{
			PlayerPrefsX.SetIntArray("Levels", levels);
			PlayerPrefsX.SetIntArray("Waves", waves);
			PlayerPrefsX.SetIntArray("Medals", medals);
		}
		// Scenes.Tap already steps one frame; the extra frame gives the newly opened screen one
		// more update before the asserts.
		Scenes.Tap("PlayButton");
		Host.Frame();
	}

	[Fact]
	public void TitleButtonUnderThePointerIsDownAndPlayOpensTheLevelSelect()
	{
		Scenes.Title();
		Hover("PlayButton");
		Assert.StartsWith("playDown", Scenes.Sprite("PlayButton"));
		Hover("OptionsButton");
		Assert.StartsWith("optionsDown", Scenes.Sprite("OptionsButton"));
		// Moving the pointer to another button puts the first one back to its up sprite.
		Assert.StartsWith("playUp", Scenes.Sprite("PlayButton"));
		Scenes.Tap("PlayButton");
		// The level select is parented to the main camera and replaces the title prefab.
		Assert.Same(Camera.main.transform, Scenes.Find("LevelSelectPrefab(Clone)").transform.parent);
		Assert.Null(Scenes.Find("TitlePrefab(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OptionsShowTheSavedSettingsAndTapsSwitchThem()
	{
		Scenes.First();
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("Sound", 2);
		// The settings are saved before the preloader's ten seconds run out; the 10.2 s and the
		// extra frame then bring the title up.
		Host.Run(10.2f);
		Host.Frame();
		Scenes.Tap("OptionsButton");
		Assert.StartsWith("musicOff", Scenes.Sprite("MusicButton"));
		// A saved Sound of 2 shows as on, and one tap stores 0.
		Assert.StartsWith("soundOn", Scenes.Sprite("SoundButton"));
		Scenes.Tap("MusicButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.StartsWith("musicOn", Scenes.Sprite("MusicButton"));
		Scenes.Tap("SoundButton");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.StartsWith("soundOff", Scenes.Sprite("SoundButton"));
		Scenes.Tap("CloseButton");
		Assert.Null(Scenes.Find("optionsScreen(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FacebookPlaysTheClickSoundWithTheSettingsOnByDefault()
	{
		Scenes.Title();
		Scenes.Tap("FacebookButton");
		Assert.True(Scenes.Find("buttonClick(Clone)").GetComponent<AudioSource>().isPlaying);
		// With nothing saved, Music reads as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SwitchingSoundOffIsSilentAndLaterClicksAreRemovedAtOnce()
	{
		Scenes.Title();
		Scenes.Tap("OptionsButton");
		// The 0.6 s lets the click sound from opening options finish and remove itself, so the
		// nulls below test only the later taps.
		Host.Run(0.6f);
		Scenes.Tap("SoundButton");
		Assert.Null(Scenes.Find("buttonClick(Clone)"));
		Scenes.Tap("MusicButton");
		Assert.Null(Scenes.Find("buttonClick(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ReleaseOverEmptySpaceDoesNothing()
	{
		Scenes.Title();
		Hover("PlayButton");
		// Releasing at a screen point away from every button leaves Play in its up sprite and
		// opens nothing.
		Host.Tap(new Vector3(10, 700, 0));
		Host.Frame();
		Assert.StartsWith("playUp", Scenes.Sprite("PlayButton"));
		Assert.Null(Scenes.Find("LevelSelectPrefab(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FirstRunUnlocksOnlyLevelOneWithNoWavesAndShowsTheArrow()
	{
		LevelSelect();
		Assert.Equal(1f, Alpha("Level1Button"));
		Assert.Equal(0.5f, Alpha("Level2Button"));
		Assert.Equal(0.5f, Alpha("Level3Button"));
		// With nothing saved, every level reads 0 waves: the first out of 19, the other two out of
		// 12.
		Assert.Equal("0 / 19", Scenes.Find("Level1Waves").GetComponent<TextMesh>().text);
		Assert.Equal("0 / 12", Scenes.Find("Level2Waves").GetComponent<TextMesh>().text);
		Assert.Equal("0 / 12", Scenes.Find("Level3Waves").GetComponent<TextMesh>().text);
		Assert.Equal("0", Scenes.Find("Level3Medals").GetComponent<TextMesh>().text);
		Assert.Null(Scenes.Find("Level1RestartButton"));
		Assert.NotNull(Scenes.Find("Arrow"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StartingAnOpenLevelShowsTheLoadingScreenThenLoadsIt()
	{
		LevelSelect();
		Scenes.Tap("Level1Button");
		Assert.Null(Scenes.Find("Arrow"));
		// Starting a level for the first time removes the arrow and saves LevelSelectTutorial as
		// 1.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelSelectTutorial"));
		Assert.Same(Camera.main.transform, Scenes.Find("LoadingScreen(Clone)").transform.parent);
		// The load is not requested in the same frame as the tap; it follows within 0.3 s, while
		// the loading screen shows.
		Assert.DoesNotContain("LoadLevel Level1", Host.Lines);
		Host.Run(0.3f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LockedOrFinishedLevelDoesNotStart()
	{
		// Level 1 is finished (19 of 19 waves) and level 2 is locked (its Levels entry is 0), so
		// neither tap starts a level.
		LevelSelect(new[] { 1, 0, 0 }, new[] { 19, 0, 0 }, new[] { 0, 0, 0 });
		Scenes.Tap("Level1Button");
		Scenes.Tap("Level2Button");
		Host.Run(0.3f);
		Assert.Null(Scenes.Find("LoadingScreen(Clone)"));
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FinishedLevelRestartClearsItsWavesAndMedals()
	{
		LevelSelect(new[] { 1, 1, 0 }, new[] { 19, 5, 0 }, new[] { 3, 2, 0 });
		Assert.Equal("19 / 19", Scenes.Find("Level1Waves").GetComponent<TextMesh>().text);
		Assert.Equal("3", Scenes.Find("Level1Medals").GetComponent<TextMesh>().text);
		Assert.Equal("2", Scenes.Find("Level2Medals").GetComponent<TextMesh>().text);
		// Level 2 is open but only 5 of 12 waves are done, so it has no restart button; only a
		// finished level offers one.
		Assert.Null(Scenes.Find("Level2RestartButton"));
		Scenes.Tap("Level1Button");
		// The first tap on finished level 1 reveals its restart button. Restart resets only the
		// first entry of Waves and Medals, leaves the other entries alone, and loads nothing.
		Scenes.Tap("Level1RestartButton");
		Assert.Null(Scenes.Find("Level1RestartButton"));
		Assert.Null(Scenes.Find("LoadingScreen(Clone)"));
		Assert.Equal("0 / 19", Scenes.Find("Level1Waves").GetComponent<TextMesh>().text);
		Assert.Equal("0", Scenes.Find("Level1Medals").GetComponent<TextMesh>().text);
		Assert.Equal(new[] { 0, 5, 0 }, PlayerPrefsX.GetIntArray("Waves"));
		Assert.Equal(new[] { 0, 2, 0 }, PlayerPrefsX.GetIntArray("Medals"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HoverHighlightsOnlyAnOpenLevelAndEmptySpaceClearsIt()
	{
		LevelSelect();
		Hover("Level2Button");
		// A locked level gets no highlight; an open one shows its red sprite at full alpha.
		Assert.Equal(0f, Alpha("Level2Red"));
		Hover("Level1Button");
		Assert.Equal(1f, Alpha("Level1Red"));
		Host.Pointer(new Vector3(10, 700, 0));
		Host.Frame();
		Assert.Equal(0f, Alpha("Level1Red"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EscapeBringsTheTitleBack()
	{
		LevelSelect();
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Null(Scenes.Find("LevelSelectPrefab(Clone)"));
		// The extra frame after Escape lets the title come back before Play is tapped again.
		Host.Frame();
		Scenes.Tap("PlayButton");
		Assert.NotNull(Scenes.Find("LevelSelectPrefab(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StartShowsMusicOffThenAsksForLevelOne()
	{
		Scenes.First();
		Host.Run(10.2f);
		Host.Frame();
		// Program.Command runs text commands, and what they do shows up as lines in Host.Lines.
		Program.Command("tap FacebookButton");
		Assert.Contains("OpenURL https://www.facebook.com/example.studio", Host.Lines);
		Program.Command("tap OptionsButton");
		Program.Command("tap MusicButton");
		Program.Command("look");
		// `look` lists objects with their sprite names. Music was on by default, so one tap shows
		// musicOff.
		Assert.Contains("  MusicButton musicOff(Clone)", Host.Lines);
		Program.Command("tap PlayButton");
		Program.Command("tap Level1Button");
		Assert.Contains("LoadLevel Level1", Host.Lines);
		Assert.Empty(Host.Errors);
	}
}
