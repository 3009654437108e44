/*
 * Drives the combat scripts through a Level built in code and the Host loop, with one scenario per
 * test: the scope and its buttons, grenade mode and the blast, bots that patrol, take cover or
 * stand still, a boss, damage and death, power-ups, a cinematic, level triggers and the camera.
 * Most tests start from InCover, feed input or messages into the scene, advance time with Host.Run
 * or Host.Frame, and then check state through the Level's fields. Every test ends by expecting
 * Host.Errors to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	// A level with the player in cover at wave 0 and the camera settled there.
	static Level InCover()
	{
		Level level = new Level();
		level.WalkToCover();
		Host.Run(2);
		return level;
	}

	/// <summary>
	/// Matches exact object names, so clones must be counted with their "(Clone)" suffix, as in
	/// "Bullet1(Clone)".
	/// </summary>
	static int Count(string name) { return Host.Active().Count(o => o.name == name); }

	/// <summary>
	/// Maps a world point to the main camera's screen coordinates so that pointer moves and taps
	/// can aim at scene objects; the result depends on the camera's pose at the moment of the call.
	/// </summary>
	static Vector3 At(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	/// <summary>
	/// Loads the Bullet1 prefab and sets its damage, which gives tests a projectile to pass to
	/// Level.Touch as the hitting collider.
	/// </summary>
	static GameObject Shot(int damage)
	{
		GameObject shot = (GameObject)Object.Instantiate(Resources.Load("Weapons/Bullet1"));
		shot.GetComponent<BulletScript>().damagePerBullet = damage;
		return shot;
	}

	[Fact]
	public void FireThreeZoomsTheScopeShootsAlongItAndTheCloseButtonEndsIt()
	{
		Level level = InCover();
		// (-2, 1, 15) is the middle of wave 0's first bot body: its container sits at z 15, the
		// bot at local x -2, and its BodyCollider one unit up.
		Host.Pointer(At(new Vector3(-2, 1, 15)));
		Host.ButtonUp("Fire3");
		Host.Run(0.1f);
		Assert.True(level.view.gunScope.activeSelf);
		// The scope narrows the field of view to 30, and closing it is expected to restore 60.
		Assert.Equal(30, Camera.main.fieldOfView);
		Assert.True(level.shootScopeButton.activeSelf && level.closeScopeButton.activeSelf);

		// Level builds the move-scope button inactive, so it has to be switched on before its
		// sensitivity is set.
		level.moveScopeButton.SetActive(true);
		level.moveScopeButton.GetComponent<MoveScopeButton>().sensitivityX = 5;
		float yaw = level.cam.transform.eulerAngles.y;
		Host.Axis("Mouse X", 10);
		Host.Frame();
		// The expected yaw wraps with % 360 because eulerAngles.y is reported in [0, 360); the
		// comparison uses two decimal places.
		Assert.Equal((yaw + 10) % 360, level.cam.transform.eulerAngles.y, 2);

		Host.Tap(level.shootScopeButton);
		Host.Frame();
		// Single fails if the tap spawned no bullet or more than one.
		GameObject bullet = Host.Active().Single(o => o.name == "Bullet1(Clone)");
		Vector3 along = (level.view.gunScope.transform.position - level.cam.transform.position).normalized;
		// A dot product above 0.99 keeps the bullet within about 8 degrees of the camera-to-scope
		// line.
		Assert.True(Vector3.Dot(bullet.rigidbody.velocity.normalized, along) > 0.99f);
		// Level fills the magazine to 6, so one scoped shot leaves 5.
		Assert.Equal(5, level.control.bulletsPerMagazine[0]);

		Host.Pointer(At(level.closeScopeButton.transform.position));
		// Releasing Fire3 over the close button ends the scope, using the same input that opened
		// it.
		Host.ButtonUp("Fire3");
		Host.Run(0.1f);
		Assert.False(level.view.cameraZoom || level.view.gunScope.activeSelf || level.closeScopeButton.activeSelf);
		Assert.Equal(60, Camera.main.fieldOfView);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ScopeButtonTogglesUseScopeAndItsCheck()
	{
		Level level = InCover();
		Scenes.Tap("ScopeButton");
		Assert.True(level.view.useScope && level.scopeButton.GetComponent<ScopeButton>().checkedSprite.activeSelf);
		Scenes.Tap("ScopeButton");
		Assert.False(level.view.useScope || level.scopeButton.GetComponent<ScopeButton>().checkedSprite.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GrenadeModeThrowsFromTheZoneAndTheBlastKillsTheBotsAround()
	{
		Level level = InCover();
		// Sound is switched on before the throw, and the blast's audio is expected to be playing
		// further down.
		PlayerPrefs.SetInt("Sound", 1);
		Scenes.Tap("GrenadeButton");
		Host.Run(0.1f);
		Assert.True(level.grenadeZone.activeSelf);
		// While grenade mode is on, the bullets display and the scope button are hidden.
		Assert.False(level.bulletsHolder.activeSelf || level.scopeButton.activeSelf);

		// This point is 2 units from each wave 0 bot, which stand at (-2, 0, 15) and (2, 0, 15),
		// and it lies inside the 40 by 40 grenade zone centred on (0, 0, 20).
		Vector3 drop = new Vector3(0, 0, 15);
		Host.Tap(At(drop));
		Host.Frame();
		Assert.Equal(9, level.control.currentGrenades);
		Assert.Equal("9", level.grenadesDisplay.GetComponent<TextMesh>().text);
		GameObject grenade = Host.Active().Single(o => o.name == "Grenade(Clone)");

		// The throw animation is forced here; a GrenadeThrow value of 0.5 keeps the grenade held
		// without gravity, and 1.5 releases it.
		level.State("GrenadeThrow");
		level.anim.SetFloat("GrenadeThrow", 0.5f);
		Host.Run(0.1f);
		Assert.False(grenade.rigidbody.useGravity);
		level.anim.SetFloat("GrenadeThrow", 1.5f);
		Host.Run(0.1f);
		Vector3 v = grenade.rigidbody.velocity;
		Assert.True(grenade.rigidbody.useGravity && grenade.transform.parent == null);
		// The released grenade must rise and head toward the drop point on the ground plane,
		// within about 25 degrees (dot above 0.9).
		Assert.True(v.y > 0 && Vector3.Dot(new Vector3(v.x, 0, v.z).normalized, (drop - level.player.transform.position).normalized) > 0.9f);

		grenade.transform.position = drop;
		// The collision message is sent directly with the zone's collider at the drop point, as
		// the physics engine would send it on contact.
		grenade.SendMessage("OnCollisionEnter", new Collision(level.grenadeZone.GetComponent<Collider>(), drop));
		Host.Frame();
		Assert.Equal(0, Count("Bot"));
		Assert.True(Host.Active().Single(o => o.name == "grenadeExplosion(Clone)").audio.isPlaying);
		// isThrowingGrenade is expected to stay true at 1.8 s and to clear by 2.1 s, and the
		// grenade must be destroyed by then; Unity's bool conversion of a destroyed object is
		// false.
		Host.Run(1.8f);
		Assert.True(level.shoot.isThrowingGrenade);
		Host.Run(0.3f);
		Assert.False(level.shoot.isThrowingGrenade || grenade);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GrenadeButtonLeavesTheModeAndTheLastGrenadeEndsIt()
	{
		Level level = InCover();
		Scenes.Tap("GrenadeButton");
		// A second tap leaves grenade mode: the zone hides, canThrowGrenade clears, and the
		// bullets display and scope button come back.
		Scenes.Tap("GrenadeButton");
		Assert.False(level.grenadeZone.activeSelf || level.shoot.canThrowGrenade);
		Assert.True(level.bulletsHolder.activeSelf && level.scopeButton.activeSelf);

		// With one grenade left, throwing it has to end the mode by itself and restore the same
		// state that the second tap produced.
		level.control.currentGrenades = 1;
		Scenes.Tap("GrenadeButton");
		Host.Tap(At(new Vector3(0, 0, 15)));
		Host.Run(0.1f);
		Assert.Equal(0, level.control.currentGrenades);
		Assert.False(level.grenadeZone.activeSelf || level.shoot.canThrowGrenade);
		Assert.True(level.bulletsHolder.activeSelf && level.scopeButton.activeSelf);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Builds an Enemy with a SpawnBulletPoint child and a single weapon firing bursts of 3 at rate
	/// 10, with 0.5 s between bursts, damage 7 and speed 100; range sets how close the player must
	/// be.
	/// </summary>
	static BotControlScript Bot(Vector3 at, float range)
	{
		GameObject go = Level.Part("Enemy", null, at);
		Level.Part("SpawnBulletPoint", go, new Vector3(0, 1.5f, 0.5f));
		BotControlScript bot = go.AddComponent<BotControlScript>();
		bot.rangePlayerDistance = range;
		bot.weaponsFireRate = new[] { 10f };
		bot.timeBetweenFireRate = new[] { 0.5f };
		bot.bulletsPerRate = new[] { 3 };
		bot.damagePerBullet = new[] { 7 };
		bot.projectileSpeed = 100;
		return bot;
	}

	[Fact]
	public void PatrollingBotWalksItsWaypointsAndWaitsAtEach()
	{
		Level level = InCover();
		BotControlScript bot = Bot(new Vector3(10, 0, 30), 5);
		bot.botIsPatrol = true;
		// The bot starts on P1 at z 30, so P0 at z 40 lies ahead along +z.
		bot.wayPoints = new[] { Level.Part("P0", null, new Vector3(10, 0, 40)).transform, Level.Part("P1", null, new Vector3(10, 0, 30)).transform };
		bot.timeToStayAtPoint = new[] { 1f, 1f };
		Host.Run(0.9f);
		// After 0.9 s the bot is still within its 1 s wait; after 1.1 s it walks toward P0, facing
		// +z.
		Assert.Equal(0, bot.anim.GetFloat("Speed"));
		Host.Run(0.2f);
		Assert.Equal(bot.walkSpeed, bot.anim.GetFloat("Speed"));
		Assert.Equal(Vector3.forward, bot.transform.forward);
		// Moving the bot onto P0 by hand completes its walk.
		bot.transform.position = bot.wayPoints[0].position;
		Host.Run(0.1f);
		Assert.Equal(0, bot.anim.GetFloat("Speed"));
		Host.Run(1);
		Assert.Equal(bot.walkSpeed, bot.anim.GetFloat("Speed"));
		// After the second 1 s wait it heads back toward P1, facing -z.
		Assert.Equal(-Vector3.forward, bot.transform.forward);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BotThatSeesThePlayerTakesCoverThenFiresBursts()
	{
		// No WalkToCover is called, so the player has not reached cover when the bot first fires.
		Level level = new Level();
		Host.Frame();
		BotControlScript bot = Bot(new Vector3(0, 0, 10), 30);
		bot.coverPoint = Level.Part("Cover", null, new Vector3(3, 0, 10)).transform;
		bot.exitCoverPoint = Level.Part("Exit", null, new Vector3(5, 0, 10)).transform;
		bot.timeToStayCoveredTillShoot = 1;
		Host.Run(0.1f);
		// The test expects a Speed of 0.8 while heading into cover and 0.35 while stepping out to
		// the exit point.
		Assert.Equal(0.8f, bot.anim.GetFloat("Speed"));
		bot.transform.position = bot.coverPoint.position;
		Host.Run(0.9f);
		Assert.Equal(0, bot.anim.GetFloat("Speed"));
		// With timeToStayCoveredTillShoot at 1, the bot is still covered after 0.9 s and leaving
		// after 1.1 s.
		Host.Run(0.2f);
		Assert.Equal(0.35f, bot.anim.GetFloat("Speed"));
		bot.transform.position = bot.exitCoverPoint.position;
		Host.Run(0.1f);
		Assert.True(bot.anim.GetBool("BotShoot"));
		bot.anim.Play("Base Layer.Shoot");
		Host.Run(0.5f);
		BulletScript[] bullets = Host.Active().Where(o => o.name == "Bullet1(Clone)").Select(o => o.GetComponent<BulletScript>()).ToArray();
		Assert.Equal(3, bullets.Length);
		// Before the player reaches cover, the enemy bullets carry damage 0; after WalkToCover
		// further down, the same burst carries the bot's damage of 7.
		Assert.All(bullets, b => Assert.True(b.spawnByEnemy && b.damagePerBullet == 0));
		Assert.False(bot.anim.GetBool("BotShoot"));
		// Once the burst is over, the bot is expected to run back to cover at 0.8.
		Assert.Equal(0.8f, bot.anim.GetFloat("Speed"));

		level.WalkToCover();
		bot.transform.position = bot.coverPoint.position;
		// 1.2 s at cover is longer than the 1 s wait, so the bot comes out again.
		Host.Run(1.2f);
		bot.transform.position = bot.exitCoverPoint.position;
		Host.Run(0.5f);
		Assert.Equal(3, Host.Active().Count(o => o.name == "Bullet1(Clone)" && o.GetComponent<BulletScript>().damagePerBullet == 7));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StaticBotFiresOnlyOnceThePlayerIsInRange()
	{
		InCover();
		BotControlScript bot = Bot(new Vector3(0, 0, 30), 10);
		bot.botIsStatic = true;
		Host.Frame();
		bot.anim.Play("Base Layer.Shoot");
		Host.Run(0.5f);
		Assert.Equal(0, Count("Bullet1(Clone)"));
		// At z 30 the bot stays silent with a range of 10; moved to z 8, it starts to fire.
		bot.transform.position = new Vector3(0, 0, 8);
		Host.Run(0.5f);
		Assert.True(Count("Bullet1(Clone)") > 0);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BossFiresBurstsInRangeAndDiesOfBulletsEndingTheGame()
	{
		Level level = InCover();
		GameObject go = Level.Part("Boss", null, new Vector3(0, 0, 40));
		Boss1Script boss = go.AddComponent<Boss1Script>();
		boss.spawnPoint = Level.Part("Muzzle", go, new Vector3(0, 2, -1));
		boss.thisRenderer = Level.Part("BossMesh", go, Vector3.zero);
		boss.health = 100;
		boss.weaponsFireRate = 10;
		boss.bulletsPerRate = 3;
		boss.timeBetweenFireRate = 1;
		boss.damagePerBullet = 5;
		boss.projectileSpeed = 100;
		boss.rangePlayerDistance = 30;
		// At z 40 the boss is outside its range of 30, so it fires nothing.
		Host.Run(0.5f);
		Assert.Equal(0, Count("Bullet1(Clone)"));
		go.transform.position = new Vector3(0, 0, 20);
		// 0.35 s is enough for three shots spaced 0.1 s apart at rate 10.
		Host.Run(0.35f);
		GameObject[] bullets = Host.Active().Where(o => o.name == "Bullet1(Clone)").ToArray();
		Assert.Equal(3, bullets.Length);
		// Bullets aim from the muzzle at a point one unit above the player's root.
		Vector3 toPlayer = (level.player.transform.position + Vector3.up - boss.spawnPoint.transform.position).normalized;
		Assert.All(bullets, b => Assert.True(Vector3.Dot(b.rigidbody.velocity.normalized, toPlayer) > 0.99f));
		Assert.Equal(5, bullets[0].GetComponent<BulletScript>().damagePerBullet);
		// The next 0.8 s falls inside the 1 s pause between bursts, so the count stays at 3; 0.5 s
		// more starts another burst.
		Host.Run(0.8f);
		Assert.Equal(3, Count("Bullet1(Clone)"));
		Host.Run(0.5f);
		Assert.True(Count("Bullet1(Clone)") > 3);

		GameObject shot = Shot(60);
		Level.Touch(go, shot);
		// A 60-damage hit takes health from 100 to 40, and the boss stays visible.
		Assert.Equal(40, boss.health);
		Assert.True(boss.thisRenderer.activeSelf);
		// A second hit of 60 drops health below zero, which hides the boss and completes both the
		// wave and the game.
		Level.Touch(go, shot);
		Assert.False(boss.thisRenderer.activeSelf);
		Assert.True(level.control.waveComplete && level.control.gameDone);
		// After death no more bullets are expected.
		int fired = Count("Bullet1(Clone)");
		Host.Run(0.5f);
		Assert.Equal(fired, Count("Bullet1(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DamageLowersHealthAndFlashesAndDeathShowsTheLostScreen()
	{
		Level level = InCover();
		Level.Touch(Shot(30), level.player);
		Host.Frame();
		// The flash shows alpha 0.5 right after the hit and fades below that within 0.1 s.
		Assert.Equal(0.5f, level.damageEffect.GetComponent<SpriteRenderer>().color.a, 3);
		Host.Run(0.1f);
		Assert.Equal(70, level.control.currentHealth);
		// Health goes from 100 to 70, and the bar's x scale of 0.7 matches what is left.
		Assert.Equal(0.7f, level.healthBar.transform.localScale.x, 3);
		Assert.True(level.damageEffect.GetComponent<SpriteRenderer>().color.a < 0.5f);

		Level.Touch(Shot(70), level.player);
		// A 70-damage hit brings health to 0; the loop waits up to 9 frames for the lost screen
		// and stops as soon as it appears.
		for (int i = 0; i < 9 && Scenes.Find("LostScreen(Clone)") == null; i++)
		{
			Host.Frame();
		}
		Assert.True(level.control.gameOver && level.holyShine.activeSelf);
		Assert.False(level.playerMesh.activeSelf);
		Assert.Equal(level.player.transform.position, level.holyShine.transform.position);
		Assert.NotNull(Scenes.Find("LostScreen(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ShotPowerUpGrantsHealthAmmoAndGrenadesWithinCapsAndRisesAway()
	{
		Level level = InCover();
		GameObject go = Level.Part("PowerUp", null, new Vector3(3, 0, 8));
		go.AddComponent<MeshRenderer>();
		PowerUpsCollider pickup = go.AddComponent<PowerUpsCollider>();
		pickup.healthPowerUp = Level.Part("Health", go, Vector3.zero);
		pickup.ammo = Level.Part("Ammo", go, Vector3.zero);
		pickup.healthFinalY = 2;
		pickup.healthValue = 50;
		pickup.weaponsValue = new[] { 8, 4 };
		Host.Frame();
		PlayerControlScript p = level.control;
		// The player's stats are lowered first so that the grant can raise them.
		p.currentHealth = 80;
		p.magazineHolderPerWeapon[0] = 0;
		p.bulletsPerMagazine[0] = 2;
		p.bulletsPerWeapon[0] = 2;
		p.currentGrenades = 3;
		Level.Touch(go, Shot(10));
		Host.Run(0.1f);
		// 80 + 50 is capped at 100.
		Assert.Equal(100, p.currentHealth);
		Assert.Equal(new[] { 1, 4, 10, 7 }, new[] { p.magazineHolderPerWeapon[0], p.bulletsPerMagazine[0], p.bulletsPerWeapon[0], p.currentGrenades });
		Assert.Equal("7", level.grenadesDisplay.GetComponent<TextMesh>().text);
		// The shot hides the pickup's mesh; the health icon rises and shrinks, and the object is
		// destroyed within 2 s.
		Assert.False(go.GetComponent<MeshRenderer>().enabled);
		Assert.True(pickup.healthPowerUp.transform.localPosition.y > 0.5f && pickup.healthPowerUp.transform.localScale.x < 0.9f);
		Host.Run(2);
		Assert.False(go);

		// A larger direct grant; the expected counts stop at their caps, such as 6 bullets per
		// magazine from Level's maxBulletsPerMagazine.
		p.GetPowerUp(50, new[] { 40, 20 });
		Host.Run(0.1f);
		Assert.Equal(new[] { 1, 6, 18, 10 }, new[] { p.magazineHolderPerWeapon[0], p.bulletsPerMagazine[0], p.bulletsPerWeapon[0], p.currentGrenades });
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CinematicRunsTheTrainTurnsToTheTowerBlowsItUpAndHandsTheCameraBack()
	{
		Level level = InCover();
		PlayerPrefs.SetInt("Sound", 1);
		GameObject go = Level.Part("Cinematic", null, new Vector3(0, 0, 5));
		Cinematic1Script cine = go.AddComponent<Cinematic1Script>();
		// The train runs from x -30 toward x 30, and the train look-at is turned 90 degrees so its
		// forward is +x.
		cine.train = Level.Part("Train", null, new Vector3(-30, 0, 30));
		cine.train.tag = "train";
		cine.train.AddComponent<BoxCollider>();
		cine.trainLastPos = Level.Part("TrainEnd", null, new Vector3(30, 0, 30)).transform;
		cine.trainSpeed = 1;
		cine.trainLookAt = Level.Part("TrainLookAt", null, Vector3.zero).transform;
		cine.trainLookAt.eulerAngles = new Vector3(0, 90, 0);
		cine.towerLookAt = Level.Part("TowerLookAt", null, Vector3.zero).transform;
		cine.spawnPoint = Level.Part("Tower", null, new Vector3(-20, 10, 30)).transform;
		cine.towerLookAtTimer = 3;
		cine.projectileSpeed = 1000;
		cine.beforeExplosionObject = Level.Part("Before", null, Vector3.zero);
		cine.afterExplosionObject = Level.Part("After", null, Vector3.zero);
		// The train trigger at x 20 is linked to the cinematic object and fires when the train
		// reaches it.
		GameObject trigger = Level.Part("TrainTrigger", null, new Vector3(20, 0, 30));
		trigger.AddComponent<TrainTrigger>().cine = go;
		Host.Frame();
		Assert.False(cine.afterExplosionObject.activeSelf);

		// The player's trigger contact starts the cinematic; the camera is expected to face the
		// train along +x and the scope and grenade buttons to hide.
		Level.Touch(go, level.player);
		Host.Run(3);
		Assert.True(cine.train.transform.position.x > 20);
		Assert.True(Vector3.Dot(level.cam.transform.forward, Vector3.right) > 0.95f);
		Assert.False(level.scopeButton.activeSelf || level.grenadeButton.activeSelf);
		// The camera position is saved so the shake and the final return can be measured against
		// it.
		Vector3 camAt = level.cam.transform.position;

		Level.Touch(trigger, cine.train);
		Host.Run(2.1f);
		// After the train reaches the trigger, the camera turns to the unrotated tower look-at
		// (+z), the before and after objects swap, and the train is destroyed.
		Assert.True(Vector3.Dot(level.cam.transform.forward, Vector3.forward) > 0.95f);
		Assert.True(cine.afterExplosionObject.activeSelf);
		Assert.False(cine.beforeExplosionObject.activeSelf || cine.train);
		GameObject missile = Host.Active().Single(o => o.name == "MissileProj(Clone)");
		// The missile starts at the tower at x -20 and flies toward +x.
		Assert.True(missile.rigidbody.velocity.x > 0);
		Host.Run(0.4f);
		Assert.NotEqual(camAt, level.cam.transform.position);
		// The camera is expected to be displaced by less than one unit, a shake around the saved
		// point.
		Assert.True(Vector3.Distance(camAt, level.cam.transform.position) < 1);
		Assert.Equal(1, Count("trainExplosion(Clone)"));
		// The loop waits up to 40 frames for hasCinematic to clear; after that the camera must be
		// exactly back at its saved point.
		for (int i = 0; i < 40 && level.view.hasCinematic; i++)
		{
			Host.Frame();
		}
		Assert.True(level.control.waveComplete && !level.view.hasCinematic);
		Assert.Equal(camAt, level.cam.transform.position);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelTriggersStopIntoCoverRollJumpAndReset()
	{
		// InCover is not used here, so the player is still moving, as the first assertion expects.
		Level level = new Level();
		GameObject cover = Level.Part("Cover", null, Vector3.zero);
		cover.AddComponent<PositionCollider>();
		GameObject roll = Level.Part("Roll", null, Vector3.zero);
		roll.AddComponent<RollTrigger>();
		level.player.AddComponent<AnimTriggers>();
		GameObject jump = Level.Part("JumpTrigger", null, Vector3.zero);
		jump.AddComponent<BoxCollider>();
		GameObject reset = Level.Part("Reset", level.ui, new Vector3(0, 0.4f, 0));
		reset.tag = "resetButton";
		reset.AddComponent<BoxCollider>().size = new Vector3(0.15f, 0.1f, 0.01f);
		reset.AddComponent<ResetButton>();
		Host.Frame();
		Assert.True(level.control.moving);

		// The cover trigger stops the player, sets Speed to 0 and raises CoverEnter.
		Level.Touch(cover, level.player);
		Assert.False(level.control.moving);
		Assert.Equal(0, level.anim.GetFloat("Speed"));
		Assert.True(level.anim.GetBool("CoverEnter"));
		Level.Touch(roll, level.player);
		Assert.True(level.anim.GetBool("Roll"));
		// Entering the Roll0 state is what clears the Roll flag.
		level.State("Roll0");
		Host.Run(0.05f);
		Assert.False(level.anim.GetBool("Roll"));
		// Here the player is the receiver, getting the jump trigger's collider; the matching
		// OnTriggerExit clears JumpDown.
		Level.Touch(level.player, jump);
		Assert.True(level.anim.GetBool("JumpDown"));
		Level.Touch(level.player, jump, "OnTriggerExit");
		Assert.False(level.anim.GetBool("JumpDown"));

		Host.Run(2);
		// A tap away from the reset button must not reload; only a tap on it records "LoadLevel
		// TestScene" in Host.Lines.
		Host.Tap(new Vector3(640, 360, 0));
		Host.Frame();
		Assert.DoesNotContain("LoadLevel TestScene", Host.Lines);
		Host.Tap(reset);
		Host.Frame();
		Assert.Contains("LoadLevel TestScene", Host.Lines);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CameraFollowsTheWaveAndLooksAtThePlayerWhenTheGameEnds()
	{
		Level level = new Level();
		Transform wavePos = level.waves[0].transform.Find("CameraPosition");
		// Wave 0's camera target is moved away from its default so that the camera's following it
		// can be seen.
		wavePos.position = new Vector3(4, 3, -6);
		wavePos.eulerAngles = new Vector3(10, -20, 0);
		Host.Run(3);
		// Before cover is reached, the camera rests at standardPos and looks at wave 0's
		// CameraLookAt.
		Assert.True(Vector3.Distance(level.view.standardPos.position, level.cam.transform.position) < 0.01f);
		Vector3 look = level.waves[0].transform.Find("CameraLookAt").position - level.cam.transform.position;
		Assert.True(Vector3.Dot(level.cam.transform.forward, look.normalized) > 0.999f);

		level.WalkToCover();
		Host.Run(3);
		// After cover is reached, the camera takes the wave's CameraPosition in both position and
		// rotation.
		Assert.True(Vector3.Distance(wavePos.position, level.cam.transform.position) < 0.01f);
		Assert.True(Vector3.Dot(level.cam.transform.forward, wavePos.forward) > 0.999f);

		// Setting gameDone hides every scope and grenade control and turns the camera toward the
		// player.
		level.control.gameDone = true;
		Host.Run(0.1f);
		Assert.False(level.scopeButton.activeSelf || level.grenadeButton.activeSelf || level.shootScopeButton.activeSelf || level.closeScopeButton.activeSelf || level.view.gunScope.activeSelf);
		Vector3 toPlayer = level.player.transform.position - level.cam.transform.position;
		Assert.True(Vector3.Dot(level.cam.transform.forward, toPlayer.normalized) > 0.99f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CameraWithoutAScopeFollowsTheWaveAndTheGameEnd()
	{
		Level level = new Level();
		// Without a gun scope, the wave-following and game-end paths must still run without
		// errors.
		level.view.gunScope = null;
		level.WalkToCover();
		Host.Run(3);
		Assert.True(Vector3.Distance(level.waves[0].transform.Find("CameraPosition").position, level.cam.transform.position) < 0.01f);
		level.control.gameDone = true;
		Host.Run(0.1f);
		Assert.False(level.scopeButton.activeSelf);
		Assert.Empty(Host.Errors);
	}
}
