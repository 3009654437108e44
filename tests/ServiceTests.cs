/*
 * Tests of individual components: music and sound players, the ad manager, the analytics user
 * queue, link buttons, the MD5 helper, screen pinning, the FPS counter, and small animation and
 * mesh scripts. Most tests skip full scenes and build bare GameObjects after Host.Reset, often
 * through Cam. They then step time with Host and read transforms, audio fields, AdmobAd.Requests,
 * GA_Queue.Items or Host.Lines. Helpers at the end load a sound and send it PlaySound, read the ad
 * manager's private progress by reflection, collect the lines a tap logs, make a one-triangle mesh
 * piece and compare vectors within a tolerance.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void MusicPlaysUnsavedLivesOverLoadsAndIsMutedWhilePaused()
	{
		Scenes.First();
		Host.Frame();
		AudioSource track = Scenes.Find("Music").audio;
		Assert.True(track.isPlaying);
		Host.Run(11);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		// `track != null` relies on Unity's destroyed-object check, so it shows that the music
		// object survived the title load.
		Assert.True(track != null && track.isPlaying);
		track.SendMessage("OnApplicationPause", true);
		Host.Frame();
		// While paused the volume is 0; on resume it goes back to 0.2.
		Assert.Equal(0, track.volume);
		track.SendMessage("OnApplicationPause", false);
		Host.Frame();
		Assert.Equal(0.2f, track.volume);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MusicFollowsTheSavedChoice()
	{
		Scenes.First();
		PlayerPrefs.SetInt("Music", 0);
		// The track reads the Music setting on each frame, so changing PlayerPrefs alone starts or
		// stops it one frame later.
		Host.Frame();
		AudioSource track = Scenes.Find("Music").audio;
		Assert.False(track.isPlaying);
		PlayerPrefs.SetInt("Music", 1);
		Host.Frame();
		Assert.True(track.isPlaying);
		PlayerPrefs.SetInt("Music", 0);
		Host.Frame();
		Assert.False(track.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ButtonSoundsPlayOnlyWithSoundOnAndGoWhenDone()
	{
		Host.Reset();
		PlayerPrefs.SetInt("Sound", 1);
		AudioSource click = Sound("Sounds/buttonClick"), kept = Sound("Sounds/buttonClick");
		kept.GetComponent<ButtonsSound>().dontDestroy = true;
		Host.Frame();
		Assert.True(click.isPlaying);
		Assert.Equal(1, click.volume);
		// After 0.6 s the finished click has removed itself, while the one marked dontDestroy
		// remains.
		Host.Run(0.6f);
		Assert.True(click == null);
		Assert.True(kept != null);
		PlayerPrefs.SetInt("Sound", 0);
		AudioSource off = Sound("Sounds/buttonClick");
		Host.Frame();
		// With Sound at 0, a new click is gone within one frame, and the kept one drops to volume
		// 0.
		Assert.True(off == null);
		Assert.Equal(0, kept.volume);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void InGameSoundsAreSilentWhileTheGameIsDoneOrOver()
	{
		Level level = new Level();
		PlayerPrefs.SetInt("Sound", 1);
		AudioSource shot = Sound("Sounds/playerShoot"), screen = Sound("Sounds/playerShoot");
		screen.GetComponent<InGameSounds>().newScreen = true;
		Host.Frame();
		Assert.True(shot.isPlaying);
		Assert.Equal(1, shot.volume);
		level.control.gameDone = true;
		Host.Frame();
		// While gameDone is set an ordinary in-game sound is muted, but the one marked newScreen
		// keeps its full volume.
		Assert.Equal(0, shot.volume);
		Assert.Equal(1, screen.volume);
		level.control.gameDone = false;
		Host.Run(0.5f);
		Assert.True(shot == null);
		PlayerPrefs.SetInt("Sound", 0);
		AudioSource off = Sound("Sounds/playerShoot");
		Host.Frame();
		Assert.True(off == null);
		PlayerPrefs.SetInt("Sound", 1);
		shot = Sound("Sounds/playerShoot");
		level.control.gameOver = true;
		Host.Frame();
		Assert.True(shot.isPlaying);
		// A sound started during gameOver still plays, but at volume 0.
		Assert.Equal(0, shot.volume);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FullScreenAdStopsTimeFillsItsBarAndClosesOnItsButton()
	{
		Cam();
		GameObject bg = new GameObject("BlackBg"), close = new GameObject("CloseBtn");
		// The close button's hit box is a child of CloseBtn at z 5, in front of the camera that
		// Cam creates.
		GameObject hit = Level.Part("CloseButton", close, new Vector3(0, 0, 5));
		hit.AddComponent<BoxCollider>();
		AdvertisementManager ads = new GameObject("AdvertisementManager").AddComponent<AdvertisementManager>();
		ads.loadingTime = 2;
		AdmobAd.Requests.Clear();
		Host.Frame();
		Assert.False(bg.activeSelf || close.activeSelf);
		// In the ad manager's button grid, the click at (10, 110) picks the button that asks for a
		// medium rectangle banner at the bottom centre.
		Host.Click(new Vector2(10, 110));
		Host.Frame();
		Assert.True(bg.activeSelf);
		Assert.Equal(new[] { "LoadBannerAd MEDIUM_RECTANGLE BottomCenter" }, AdmobAd.Requests);
		Host.Run(1);
		Assert.True(Time.timeScale < 0.001f);
		// One second into a loadingTime of 2, progress reads 0.5 and the close object is still
		// hidden; by 2.1 s progress is 1 and close shows.
		Assert.Equal(0.5, Progress(ads), 1);
		Assert.False(close.activeSelf);
		Host.Run(1.1f);
		Assert.True(close.activeSelf);
		Assert.Equal(1, Progress(ads));
		Vector3 at = Camera.main.WorldToScreenPoint(hit.transform.position);
		// The ad closes only when the touch ends over its close button. A tap on another object in
		// between leaves the background shown.
		Host.Touch(at, TouchPhase.Began);
		Host.Frame();
		Host.Tap(Button("Other", "Untagged", 2));
		Host.Frame();
		Assert.True(bg.activeSelf);
		Host.Touch(at, TouchPhase.Ended);
		Host.Frame();
		Assert.False(bg.activeSelf || close.activeSelf);
		// Closing puts time back to scale 1 and destroys the banner last.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("DestroyBannerAd", AdmobAd.Requests.Last());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FullScreenAdWithoutItsBackgroundOrCloseObjectStillClosesAndRestoresTime()
	{
		Cam();
		GameObject hit = Level.Part("CloseButton", null, new Vector3(0, 0, 5));
		hit.AddComponent<BoxCollider>();
		AdvertisementManager ads = new GameObject("AdvertisementManager").AddComponent<AdvertisementManager>();
		ads.loadingTime = 1;
		Host.Frame();
		Host.Click(new Vector2(10, 110));
		// With no BlackBg or CloseBtn objects, the ad still opens and closes on its hit box and
		// restores time.
		Host.Run(1.2f);
		Host.Tap(hit);
		Host.Frame();
		Assert.False(ads.showFullScreenAdd);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AdButtonsShowABannerCloseAdsAndShowAnInterstitial()
	{
		Cam();
		new GameObject("AdvertisementManager").AddComponent<AdvertisementManager>();
		AdmobAd.Requests.Clear();
		Host.Frame();
		// The grid width of 720 less 40, split in three, gives w ≈ 226.7, so the clicks land at x
		// ≈ 236.7 and 463.3 in row 110, then at x 10 in rows 210 and 300. These four clicks give
		// only three requests: the last click asks for none.
		float w = (720 - 40) / 3f;
		foreach (Vector2 p in new[] { new Vector2(w + 10, 110), new Vector2(2 * w + 10, 110), new Vector2(10, 210), new Vector2(10, 300) })
		{
			Host.Click(p);
			Host.Frame();
		}
		Assert.Equal(new[] { "LoadBannerAd BANNER TopCenter offset (0, 10) False", "DestroyBannerAd", "LoadInterstitialAd False" }, AdmobAd.Requests);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void NewUserQueuesOneItemWithTheFieldsGiven()
	{
		Host.Reset();
		GA_Queue.Items.Clear();
		new GA_User().NewUser(GA_User.Gender.Male, 1990, 0);
		GA_Queue.Item item = GA_Queue.Items.Single();
		Assert.Equal(GA_Submit.CategoryType.GA_User, item.Type);
		// Only the three fields given are queued; the gender is stored as a char, the numbers as
		// strings.
		Assert.Equal(3, item.Parameters.Count);
		Assert.Equal('M', item.Parameters["gender"]);
		Assert.Equal("1990", item.Parameters["birth_year"]);
		Assert.Equal("0", item.Parameters["friend_count"]);
		GA_Queue.Items.Clear();
		new GA_User().NewUser(GA_User.Gender.Female, 0, null, "ios", null, "android", null, null, null, null, "ad");
		// Host.Lines is not cleared after the first call, so Skip(1) drops its log line. A birth
		// year of 0 and a null friend count leave those fields out, and only the four non-null
		// fields appear.
		Assert.Equal(new[] { "GA: GA_User {android_ad_id=ad, gender=F, ios_id=ios, platform=android}" }, Host.Lines.Skip(1));
		Assert.Equal('F', GA_Queue.Items.Single().Parameters["gender"]);
		GA_Queue.Items.Clear();
		Host.Lines.Clear();
		new GA_User().NewUser(GA_User.Gender.Unknown, 0, null);
		Assert.Empty(GA_Queue.Items);
		// With Unknown gender and no other data, nothing is queued and only the warning is logged.
		Assert.Equal(new[] { "GA: No data to send with NewUser event; event will not be added to queue" }, Host.Lines);
	}

	[Fact]
	public void LinksOnTheTitlePauseWinAndLostScreensOpenTheirPagesOnAReleaseOverThem()
	{
		Scenes.Title();
		Assert.Equal(new[] { "OpenURL https://www.facebook.com/example.studio", "GA: GA_Design {event_id=Facebook}" }, Links(Scenes.Find("FacebookButton")));
		OpensPage("Logo", "logo", "Logo");
		OpensPage("MoreGamesButton", "more-games-titleScreen", "MoreGames:Title");
		// A release over an object that is no link button opens nothing.
		Assert.Empty(Links(Level.Part("Away", null, new Vector3(-1.8f, 1, 2))));
		Assert.Empty(Host.Errors);
		new Level(1, 1);
		Host.Frame();
		LevelScreenTests.Pause();
		OpensPage("MoreGamesButton", "more-games-InGame", "MoreGames:Title");
		LevelScreenTests.Pause();
		// Shooting the only bot's body ends the level with a win, which brings up the win screen's
		// button.
		PlayTests.Shot(Scenes.Find("BodyCollider"));
		Host.Run(0.1f);
		OpensPage("MoreGamesButton", "more-games-WinScreen", "MoreGames:Title");
		Assert.Empty(Host.Errors);
		Level level = new Level();
		Host.Frame();
		// A bot bullet of 100 damage ends the level as lost.
		PlayTests.Shot(level.player, true, 100);
		Host.Run(0.1f);
		// Each screen's button reports its own utm_medium, while the design event stays
		// MoreGames:Title.
		OpensPage("MoreGamesButton", "more-games-LostScreen", "MoreGames:Title");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Md5SumIsTheLowercaseHexOfTheUtf8Bytes()
	{
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
		// The input holds non-ASCII characters, so the digest depends on their multi-byte UTF-8
		// encoding.
		Assert.Equal("49c5f675b49037b6044b803ac9d1a6d7", MD5Wrapper.Md5Sum("Gr\u00fc\u00dfe"));
	}

	[Fact]
	public void ArrangeInterfacePinsToTheScreensCornersAndEdges()
	{
		Camera cam = Cam();
		// The camera is moved and turned, so the pins are checked in screen space rather than at
		// fixed world points.
		cam.transform.position = new Vector3(1, 2, -5);
		cam.transform.eulerAngles = new Vector3(0, 30, 0);
		string[] pins = { "BL", "BR", "BC", "TL", "TR", "TC", "LC", "RC" };
		GameObject[] items = pins.Select(f => new GameObject(f)).ToArray();
		foreach (GameObject item in items)
		{
			ArrangeInterface a = item.AddComponent<ArrangeInterface>();
			a.varZ = 2;
			// Letters in each name set its flags; "LC", for example, is left and centred.
			a.isBottom = item.name.Contains('B');
			a.isTop = item.name.Contains('T');
			a.isLeft = item.name.Contains('L');
			a.isRight = item.name.Contains('R');
			a.isCentered = item.name.Contains('C');
		}
		Host.Frame();
		foreach (GameObject item in items)
		{
			string f = item.name;
			// The expected points are in pixels on a 1280×720 screen, at depth varZ. For example,
			// "RC" → (1280, 360, 2) and "BL" → (0, 0, 2). The y value is taken from the first
			// letter, since "LC" and "RC" have no B or T.
			Vector3 expected = new Vector3(f.Contains('L') ? 0 : f.Contains('R') ? 1280 : 640, f[0] == 'B' ? 0 : f[0] == 'T' ? 720 : 360, 2);
			Near(expected, cam.WorldToScreenPoint(item.transform.position), 0.01f);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HudFpsAveragesFramesPerSecond()
	{
		HUDFPS hud = Cam().gameObject.AddComponent<HUDFPS>();
		for (int i = 0; i < 4; i++)
		{
			Host.Frame(0.125f);
		}
		// Four frames of 0.125 s make 0.5 s, giving 8 fps. Eight frames of 0.0625 s give 16, and
		// averageFPS then reads 10. fps is static, so it is shared across instances.
		Assert.Equal(8, HUDFPS.fps);
		for (int i = 0; i < 8; i++)
		{
			Host.Frame(0.0625f);
		}
		Assert.Equal(16, HUDFPS.fps);
		Assert.Equal(10, hud.averageFPS);
	}

	[Fact]
	public void MedalsPopOnceMessageSlidesThroughAndDamageFlashesAndFades()
	{
		Host.Reset();
		MedalsScript medals = new GameObject("Medals").AddComponent<MedalsScript>();
		medals.finalScale = new Vector3(1.5f, 1.5f, 1.5f);
		medals.speed = 5;
		medals.startAnimation = true;
		WaveCompleteMessage message = new GameObject("Message").AddComponent<WaveCompleteMessage>();
		message.initPos = new Vector3(3, 0, 2);
		GameObject flash = new GameObject("Damage");
		SpriteRenderer sprite = flash.AddComponent<SpriteRenderer>();
		DamageEffect damage = flash.AddComponent<DamageEffect>();
		float top = 0;
		for (int i = 0; i < 60; i++)
		{
			Host.Frame();
			top = System.Math.Max(top, medals.transform.localScale.x);
		}
		// The medal scale peaks at exactly finalScale 1.5 and settles back at 1, after which
		// startAnimation is cleared. The message, not yet animated, has hidden itself.
		Assert.Equal(1.5f, top);
		Assert.Equal(Vector3.one, medals.transform.localScale);
		Assert.False(medals.startAnimation);
		Assert.False(message.gameObject.activeSelf);

		message.gameObject.SetActive(true);
		message.animate = true;
		damage.doEffect = true;
		Host.Frame();
		Assert.Equal(0.5, sprite.color.a, 3);
		Host.Run(0.1f);
		// The flash starts at alpha 0.5 and drops to 0.3 after 0.1 s. Setting doEffect again, then
		// 0.3 s later, leaves alpha at 0.
		Assert.Equal(0.3, sprite.color.a, 2);
		damage.doEffect = true;
		Host.Run(0.3f);
		Assert.Equal(0, sprite.color.a);
		Host.Run(0.7f);
		// The message slides from initPos x 3 to x 0 and stays there through both checks; it then
		// leaves to the left, hides itself and returns to initPos.
		Near(new Vector3(0, 0, 2), message.transform.localPosition, 1e-4f);
		Host.Run(0.8f);
		Near(new Vector3(0, 0, 2), message.transform.localPosition, 1e-4f);
		Host.Run(0.5f);
		Assert.True(message.transform.localPosition.x < -1);
		Host.Run(2);
		Assert.False(message.gameObject.activeSelf);
		Assert.Equal(message.initPos, message.transform.localPosition);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LoadingDotsPulseInTurnAndNeverGoBelowZero()
	{
		Host.Reset();
		GameObject loader = new GameObject("Loader");
		Transform[] dots = { Level.Part("Dot1", loader, Vector3.zero).transform, Level.Part("Dot2", loader, Vector3.zero).transform, Level.Part("Dot3", loader, Vector3.zero).transform };
		loader.AddComponent<LoadingDots>().speed1 = 2.8f;
		float low = 1, high = 0;
		for (int i = 1; i <= 180; i++)
		{
			Host.Frame();
			float[] s = dots.Select(d => d.localScale.x).ToArray();
			low = System.Math.Min(low, s.Min());
			high = System.Math.Max(high, s[2]);
			if (i == 18)
			{
				// At frame 18 the first dot is larger than the second, and the third has not
				// started yet.
				Assert.True(s[0] > s[1] && s[1] > 0 && s[2] == 0);
			}
		}
		// No scale ever goes below 0, and the third dot reaches a full scale of 1.
		Assert.Equal(0, low);
		Assert.Equal(1, high);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SpinnersTurnAtTheirSpeedsUvsScrollAndRainFollowsTheCamera()
	{
		Cam().transform.position = new Vector3(3, 2, -5);
		RotateLoader loader = new GameObject("Loader").AddComponent<RotateLoader>();
		loader.speed = 90;
		Transform flange = new GameObject("Samoflange").AddComponent<Samoflange>().transform;
		WheelScript wheel = new GameObject("Wheel").AddComponent<WheelScript>();
		wheel.rotatingZ = true;
		MeshRenderer water = new GameObject("Water").AddComponent<MeshRenderer>();
		water.sharedMaterials = new[] { new Material() };
		water.gameObject.AddComponent<AnimatedUVs>().uvAnimationRate = new Vector2(0.5f, 0.25f);
		Transform rain = new GameObject("Rain").AddComponent<RainScript>().transform;
		rain.position = new Vector3(0, 10, 0);
		Host.Run(1);
		// After 1 s at speed 90, local z reads 270: a turn of −90, wrapped into 0–360.
		Assert.Equal(270, loader.transform.localEulerAngles.z, 1);
		Assert.Equal(30, flange.eulerAngles.y, 1);
		Near(new Vector3(0, 10, 10), wheel.transform.eulerAngles, 0.05f);
		Near(new Vector3(0.5f, 0.25f, 0), water.materials[0].mainTextureOffset, 1e-3f);
		// The rain keeps its own height of 10 but takes the camera's x and z.
		Near(new Vector3(3, 10, -5), rain.position, 1e-5f);
		Host.Run(1.5f);
		// After 2.5 s the x offset 1.25 has wrapped to 0.25, and the y offset is 0.625.
		Near(new Vector3(0.25f, 0.625f, 0), water.materials[0].mainTextureOffset, 0.01f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WeaponRayShowsItsLaserFromTheMuzzleToTheHitAndRemovesIt()
	{
		Level level = new Level();
		Host.Frame();
		WeaponRay ray = level.player.GetComponent<WeaponRay>();
		ray.hitPoint = new Vector3(0, 1, 20);
		ray.shoot = true;
		Host.Frame();
		LineRenderer laser = GameObject.Find("Laser(Clone)").GetComponent<LineRenderer>();
		// The laser line runs from SpawnBulletPoint to hitPoint, is 0.05 wide and is gone within
		// 0.2 s.
		Assert.Equal(new[] { level.player.transform.Find("SpawnBulletPoint").position, ray.hitPoint }, laser.positions);
		Assert.Equal(0.05f, laser.startWidth);
		Host.Run(0.2f);
		Assert.True(laser == null);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CombineChildrenJoinsMeshesPerMaterialAndHidesTheParts()
	{
		Host.Reset();
		Material red = new Material(), blue = new Material();
		GameObject one = Level.Part("One", null, new Vector3(10, 0, 0)), two = Level.Part("Two", null, Vector3.zero);
		MeshRenderer[] parts = { Piece(one, new Vector3(1, 0, 0), red), Piece(one, new Vector3(0, 2, 0), red), Piece(two, Vector3.zero, red), Piece(two, new Vector3(0, 0, 3), blue) };
		// The disabled piece is left out: the joined mesh has only two triangles, indices 0 to 5.
		Piece(one, new Vector3(5, 5, 5), red).enabled = false;
		one.transform.eulerAngles = new Vector3(0, 90, 0);
		one.AddComponent<CombineChildren>();
		two.AddComponent<CombineChildren>();
		Host.Frame();
		Mesh joined = one.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, joined.triangles);
		// Vertices stay in the parent's local space: the piece at (1, 0, 0) plus Vector3.right
		// gives (2, 0, 0), unaffected by the parent's later 90° turn.
		Assert.Contains(new Vector3(2, 0, 0), joined.vertices);
		Assert.Contains(new Vector3(0, 3, 0), joined.vertices);
		Assert.Same(red, one.renderer.sharedMaterials[0]);
		Assert.True(one.renderer.enabled);
		// With two materials, `two` gets no mesh of its own. Instead, a child named "Combined
		// mesh" is made for each material, and every source renderer is disabled.
		Assert.True(two.GetComponent<MeshFilter>() == null);
		MeshFilter[] combined = two.GetComponentsInChildren<MeshFilter>().Where(f => f.name == "Combined mesh").ToArray();
		Assert.Equal(new[] { red, blue }, combined.Select(f => f.renderer.sharedMaterials[0]).OrderBy(m => m == blue));
		Assert.Contains(new Vector3(0, 0, 3), combined.Single(f => f.renderer.sharedMaterials[0] == blue).mesh.vertices);
		Assert.All(parts, r => Assert.False(r.enabled));
		Assert.Empty(Host.Errors);
	}

	static Camera Cam()
	{
		Host.Reset();
		GameObject cam = new GameObject("Main Camera");
		// Camera.main finds the camera by the MainCamera tag.
		cam.tag = "MainCamera";
		return cam.AddComponent<Camera>();
	}

	static AudioSource Sound(string path)
	{
		GameObject sound = (GameObject)Object.Instantiate(Resources.Load(path));
		sound.SendMessage("PlaySound");
		return sound.audio;
	}

	static float Progress(AdvertisementManager ads)
	{
		// Reading the private field by reflection throws if it is renamed or not a float.
		return (float)typeof(AdvertisementManager).GetField("progress", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
	}

	static GameObject Button(string name, string tag, float x)
	{
		// Placed at z 5, the button is in front of the camera that Cam creates.
		GameObject button = Level.Part(name, null, new Vector3(x, 0, 5));
		button.tag = tag;
		button.AddComponent<SpriteRenderer>();
		button.AddComponent<BoxCollider>();
		return button;
	}

	// The pages and design events a release over `over` opens.
	static string[] Links(GameObject over)
	{
		// Lines are cleared first, so only what this tap logs is returned.
		Host.Lines.Clear();
		Host.Tap(over);
		Host.Frame();
		return Host.Lines.Where(l => l.StartsWith("OpenURL") || l.StartsWith("GA: GA_Design")).ToArray();
	}

	static void OpensPage(string button, string medium, string designEvent)
	{
		string[] links = Links(Scenes.Find(button));
		Assert.Equal(2, links.Length);
		// Exactly two lines are expected: the page URL with its utm_medium between `&` signs, then
		// the design event.
		Assert.Contains("&utm_medium=" + medium + "&", links[0]);
		Assert.Equal("GA: GA_Design {event_id=" + designEvent + "}", links[1]);
	}

	static MeshRenderer Piece(GameObject parent, Vector3 at, Material material)
	{
		GameObject piece = Level.Part("Piece", parent, at);
		// Each piece is one triangle with vertices at the origin, right and up.
		piece.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up }, triangles = new[] { 0, 1, 2 } };
		MeshRenderer r = piece.AddComponent<MeshRenderer>();
		r.sharedMaterials = new[] { material };
		return r;
	}

	static void Near(Vector3 expected, Vector3 actual, float within)
	{
		// The check uses the distance between the vectors, and the failure message shows both.
		Assert.True((expected - actual).magnitude < within, expected + " vs " + actual);
	}
}
