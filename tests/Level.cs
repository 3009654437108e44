// Shared by the tests: a small level as a scene would hold it, and the engine's part in it
// (moving the body where a walk ends, the animator's states, contacts).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fields expose each object the constructor builds, so tests can drive and assert on them
/// directly; most are also wired into the scripts' public fields as a scene would hold them.
/// </summary>
public class Level
{
	public GameObject player, cam, ui, general;
	public PlayerControlScript control;
	public ShootScript shoot;
	public Animator anim;
	public ThirdPersonCamera view;
	public GameObject[] waves, bots;
	public GameObject scopeButton, grenadeButton, shootScopeButton, closeScopeButton, moveScopeButton;
	public GameObject bulletsHolder, magazines, magazineText, grenadeZone, healthBar, damageEffect, holyShine, playerMesh;
	public GameObject medalsText, medalsDisplay, grenadesDisplay, waveCompleteMessage, botsBar, laser;
	/// <summary>
	/// Scene names passed to Host.SceneBuilder collect here in call order; LevelScreenTests expects
	/// exactly one entry after a loading screen finishes.
	/// </summary>
	public List<string> built = new List<string>();

	// A level of `count` waves, each with `botsPerWave` bots standing 15 units past its cover.
	public Level(int count = 3, int botsPerWave = 2, int level = 1)
	{
		// Host.Reset runs first so that each Level starts from an empty scene; scene loads are
		// then routed into built.
		Host.Reset();
		Host.SceneBuilder = built.Add;
		general = new GameObject("General");
		general.AddComponent<CustomTween>();

		// The camera starts at (0, 2, -5), which is the same point as StandardPos and, for wave 0
		// at z 0, its CameraPosition.
		cam = Part("Main Camera", null, new Vector3(0, 2, -5));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<HUDFPS>();
		// The interface is a child of the camera, so the buttons and displays built on it move
		// with the camera.
		ui = Part("Interface", cam, new Vector3(0, 0, 1));
		Part("LeftInterface", ui, new Vector3(-0.9f, 0.4f, 0));
		Part("RightInterface", ui, new Vector3(0.9f, 0.4f, 0));
		GameObject gunScope = Part("GunScope", cam, new Vector3(0, 0, 2));
		waveCompleteMessage = Part("WaveCompleteMessage", cam, Vector3.zero);
		waveCompleteMessage.AddComponent<WaveCompleteMessage>().initPos = new Vector3(3, 0, 2);

		scopeButton = Button("ScopeButton", "scopeButton", new Vector3(-0.85f, -0.45f, 0));
		ScopeButton scope = scopeButton.AddComponent<ScopeButton>();
		scope.checkedSprite = Part("ScopeChecked", scopeButton, Vector3.zero);
		grenadeButton = Button("GrenadeButton", "grenadeButton", new Vector3(-0.6f, -0.45f, 0));
		shootScopeButton = Button("ShootScopeButton", "shootScopeButton", new Vector3(0.6f, -0.45f, 0));
		shootScopeButton.AddComponent<ShootScopeButton>();
		closeScopeButton = Button("CloseScopeButton", "closeScopeButton", new Vector3(0.85f, -0.45f, 0));
		closeScopeButton.AddComponent<CloseScopeButton>();
		moveScopeButton = Button("MoveScopeButton", "moveScopeButton", new Vector3(0.85f, 0, 0));
		moveScopeButton.AddComponent<MoveScopeButton>();
		// The move-scope button starts inactive; tests switch it on themselves.
		moveScopeButton.SetActive(false);

		bulletsHolder = Part("Bullets", ui, new Vector3(-0.9f, 0, 0));
		BulletsHolder holder = bulletsHolder.AddComponent<BulletsHolder>();
		holder.currentWeaponSprite = Part("BulletSprite", null, new Vector3(0, -100, 0));
		holder.currentWeaponSprite.AddComponent<SpriteRenderer>();
		holder.bulletsYDelimit = 0.02f;
		holder.bulletScale = 0.01f;
		magazines = Part("Magazines", ui, new Vector3(-0.9f, 0.2f, 0));
		// The text is nested as Magazines/Magazine0/TextToShow, and magazinesDisplay further down
		// takes its parent, Magazine0.
		magazineText = Part("TextToShow", Part("Magazine0", magazines, Vector3.zero), Vector3.zero);
		magazineText.AddComponent<TextMesh>();
		medalsText = Text("MedalsText", new Vector3(0.5f, 0.5f, 0));
		medalsDisplay = Part("MedalsDisplay", ui, new Vector3(0.4f, 0.5f, 0));
		MedalsScript medals = medalsDisplay.AddComponent<MedalsScript>();
		medals.finalScale = new Vector3(1.5f, 1.5f, 1.5f);
		medals.speed = 5;
		grenadesDisplay = Text("GrenadesText", new Vector3(-0.6f, -0.3f, 0));
		healthBar = Part("HealthBar", ui, new Vector3(-0.5f, 0.5f, 0));
		botsBar = Part("BotsBar", ui, new Vector3(0, 0.5f, 0));
		damageEffect = Part("DamageEffect", ui, new Vector3(0, 0, 0.5f));
		damageEffect.AddComponent<SpriteRenderer>();
		damageEffect.AddComponent<DamageEffect>();

		// The grenade button is wired only after the bullets holder, magazines and scope button
		// exist, because it takes references to them.
		GrenadeButton grenade = grenadeButton.AddComponent<GrenadeButton>();
		grenade.checkedSprite = Part("GrenadeChecked", grenadeButton, Vector3.zero);
		grenade.bullets = bulletsHolder;
		grenade.magazines = magazines;
		grenade.scopeButton = scopeButton;

		view = cam.AddComponent<ThirdPersonCamera>();
		view.standardPos = Part("StandardPos", null, new Vector3(0, 2, -5)).transform;
		view.gunScope = gunScope;
		view.gunScopeFinalScale = 0.5f;
		view.shootButton = shootScopeButton;
		view.closeScopeButton = closeScopeButton;
		view.grenadeButton = grenadeButton;

		player = Part("Player", null, Vector3.zero);
		player.tag = "player";
		playerMesh = Part("PlayerMesh", player, Vector3.zero);
		Part("SpawnBulletPoint", player, new Vector3(0.3f, 1.5f, 0.5f));
		Part("PlayerMiddle", player, new Vector3(0, 1, 0));
		GameObject hand = Part("Hand", player, new Vector3(0.3f, 1.5f, 0));
		holyShine = Part("HolyShine", null, Vector3.zero);
		grenadeZone = Part("GrenadeZone", null, new Vector3(0, 0, 20));
		grenadeZone.layer = 8;
		// The box is centred on (0, 0, 20) and spans x -20 to 20 and z 0 to 40, the ground where
		// grenade taps land.
		grenadeZone.AddComponent<BoxCollider>().size = new Vector3(40, 0.1f, 40);
		laser = Part("Laser", null, new Vector3(0, -100, 0));
		laser.AddComponent<LineRenderer>();

		control = player.AddComponent<PlayerControlScript>();
		shoot = player.AddComponent<ShootScript>();
		player.AddComponent<WeaponRay>().laserPrefab = laser.GetComponent<LineRenderer>();
		player.AddComponent<PlayerTakeDamage>();
		anim = control.GetComponent<Animator>();
		control.currentLevel = level;
		// Every weapon array has one entry, so index 0 is the only weapon: a full magazine of 6
		// (max 6), 3 magazine holders (max 3) and 0 in bulletsPerWeapon.
		control.weaponsFireRate = new[] { 10 };
		control.timeBetweenFireRate = new[] { 0.5f };
		control.bulletsPerRate = new[] { 3 };
		control.maxMagazineHolderPerWeapon = new[] { 3 };
		control.maxBulletsPerMagazine = new[] { 6 };
		control.bulletsPerWeapon = new int[1];
		control.bulletsPerMagazine = new[] { 6 };
		control.magazineHolderPerWeapon = new[] { 3 };
		control.bulletsDisplay = new[] { bulletsHolder };
		control.magazinesDisplay = new[] { magazineText.transform.parent.gameObject };
		control.healthBar = healthBar;
		control.holyShine = holyShine;
		control.playerMesh = playerMesh;
		control.damageEffect = damageEffect;
		control.medalsText = medalsText;
		control.medalsDisplay = medalsDisplay;
		control.grenadesDisplay = grenadesDisplay;
		control.waveCompleteMessage = waveCompleteMessage;
		control.botsOnWaveDisplay = botsBar;
		control.bullets = bulletsHolder;
		control.magazines = magazines;
		control.scopeButton = scopeButton;
		control.grenadeButton = grenadeButton;
		shoot.projectileSpeed = new[] { 100f };
		shoot.grenadeZone = grenadeZone;
		shoot.grenadeSpawnPoint = hand.transform;
		shoot.grenadeSpeed = 500;

		// With the defaults (3 waves, 2 bots each), waves sit at z 0, 10 and 20, bot containers at
		// z 15, 25 and 35, and each container's bots at local x -2 and 2.
		waves = new GameObject[count];
		bots = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			float z = 10 * i;
			waves[i] = Part("Wave" + i, null, new Vector3(0, 0, z));
			ColliderScript wave = Part("ContainerCollider", waves[i], Vector3.zero).AddComponent<ColliderScript>();
			wave.playerPosition = Part("PlayerPosition", waves[i], new Vector3(0, 0, 0));
			wave.cameraPosition = Part("CameraPosition", waves[i], new Vector3(0, 2, -5));
			wave.cameraLookAt = Part("CameraLookAt", waves[i], new Vector3(0, 1, 5));
			wave.coverLookAt = Part("CoverLookAt", waves[i], new Vector3(0, 0, 5));
			wave.cameraScopePosition = Part("CameraScopePosition", waves[i], new Vector3(0, 1.5f, 0));
			bots[i] = Part("Bots" + i, null, new Vector3(0, 0, z + 15));
			for (int b = 0; b < botsPerWave; b++)
			{
				AddBot(i, new Vector3(4 * b - 2, 0, 0));
			}
		}
		// waves and bots are parallel arrays, and index i of each belongs to the same wave.
		control.wavesContainers = waves;
		control.waveBots = bots;
	}

	// A bot of a wave: tagged enemy, its BodyCollider carries the EnemyCollider that counts the kill.
	public GameObject AddBot(int wave, Vector3 localPosition)
	{
		// wave must be a valid index into bots, or the lookup throws IndexOutOfRangeException.
		GameObject bot = Part("Bot", bots[wave], localPosition);
		bot.tag = "enemy";
		bot.AddComponent<Rigidbody>();
		bot.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		GameObject body = Part("BodyCollider", bot, new Vector3(0, 1, 0));
		body.tag = "enemy";
		body.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		EnemyCollider enemy = body.AddComponent<EnemyCollider>();
		enemy.waveBotContainer = bots[wave];
		enemy.thisParent = bot;
		return bot;
	}

	/// <summary>
	/// Jumps the player's animator straight to a Base Layer state by name, with no transition.
	/// </summary>
	public void State(string name) { anim.Play("Base Layer." + name); }

	// The engine's part of a walk: the body arrives at its cover point, and the cover idle follows.
	public void WalkToCover()
	{
		// A frame runs before control.movePosition is read, then the body is placed there, and a
		// further frame comes before the cover idle is forced.
		Host.Frame();
		player.transform.position = control.movePosition.position;
		Host.Frame();
		State("CoverIdle");
		Host.Frame();
	}

	// Out of cover on the shooting side, ready to fire.
	public void ShootState()
	{
		// shootingLeft picks the left or right shooting state, and CanShoot set to 1 lets the shot
		// happen on the next frame.
		State(control.shootingLeft ? "CoverShootLeft" : "CoverShootRight");
		anim.SetFloat("CanShoot", 1);
		Host.Frame();
	}

	public static void Touch(GameObject receiver, GameObject other, string message = "OnTriggerEnter")
	{
		// SendMessage calls the named method on every component of the receiver, passing the other
		// object's Collider; the default message is a trigger enter, and callers can pass
		// OnTriggerExit.
		receiver.SendMessage(message, other.GetComponent<Collider>());
	}

	public static GameObject Part(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject part = new GameObject(name);
		if (parent != null)
		{
			// The parent is set before the local position, so the offset is relative to the
			// parent; with no parent it is a world position.
			part.transform.parent = parent.transform;
		}
		part.transform.localPosition = localPosition;
		return part;
	}

	GameObject Button(string name, string tag, Vector3 localPosition)
	{
		// Buttons hang off the interface with a tag, a sprite and a thin box collider so that taps
		// can hit them.
		GameObject button = Part(name, ui, localPosition);
		button.tag = tag;
		button.AddComponent<SpriteRenderer>();
		button.AddComponent<BoxCollider>().size = new Vector3(0.15f, 0.1f, 0.01f);
		return button;
	}

	GameObject Text(string name, Vector3 localPosition)
	{
		GameObject text = Part(name, ui, localPosition);
		text.AddComponent<TextMesh>();
		return text;
	}
}
