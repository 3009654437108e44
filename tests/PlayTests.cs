/*
 * Tests that play whole levels, stepping time with Host.Frame and Host.Run and then checking the
 * level's control fields, HUD objects and saved PlayerPrefsX arrays. Three helpers stand in for a
 * player's actions: Shot spawns a bullet from the Weapons/Bullet1 resource and makes it touch an
 * object, Body finds a bot's BodyCollider, and Target places a box to aim at. Every test builds a
 * new Level, drives it through walking, cover and shooting, and finishes by asserting that
 * Host.Errors is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests
{
	// A bullet as a gun fires it, meeting `other`.
	internal static BulletScript Shot(GameObject other, bool byBot = false, int damage = 0)
	{
		// If the loaded resource is not a GameObject, the `as` cast gives null and this line
		// throws before any field is set.
		BulletScript bullet = (Object.Instantiate(Resources.Load("Weapons/Bullet1")) as GameObject).GetComponent<BulletScript>();
		// With byBot true, these tests show the bullet leaving bots unharmed and taking
		// damagePerBullet from the player's health. Player bullets kill with the default damage of
		// 0, so a kill here does not depend on the damage value.
		bullet.spawnByEnemy = byBot;
		bullet.damagePerBullet = damage;
		// A null `other` leaves the bullet touching nothing; the last test uses this to time how
		// long an unused bullet lives.
		if (other != null)
		{
			Level.Touch(bullet.gameObject, other);
		}
		return bullet;
	}

	internal static GameObject Body(Level level, int wave, int bot)
	{
		// Bots are found by child index under their wave's holder, so indices shift once a bot is
		// destroyed, and callers must fetch later bodies before the earlier ones die.
		return level.bots[wave].transform.GetChild(bot).Find("BodyCollider").gameObject;
	}

	internal static GameObject Target(Vector3 position)
	{
		// The box is 2×2×1 around `position`, so a target at z 12 shows its near face at z 11.5,
		// which the laser test checks.
		GameObject target = Level.Part("Target", null, position);
		target.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		return target;
	}

	[Fact]
	public void PlayerWalksFromTheSavedWaveToCoverAndKillsCompleteWavesUpToTheWin()
	{
		Level level = new Level(3, 2, 2);
		// The array is saved before the first frame, and the frame that follows starts the level
		// at wave 1: bots[0] stays inactive and bots[1] is active.
		PlayerPrefsX.SetIntArray("Waves", new[] { 0, 1, 0 });
		Host.Frame(0.02f);
		Assert.True(level.control.moving);
		Assert.Equal(1f, level.anim.GetFloat("Speed"));
		Assert.False(level.bots[0].activeSelf);
		Assert.True(level.bots[1].activeSelf);
		// The bullets and magazine HUD stays hidden while the player walks and appears only once
		// the player has reached cover.
		Assert.False(level.bulletsHolder.activeSelf || level.magazines.activeSelf);
		Host.Pointer(Camera.main.WorldToScreenPoint(Body(level, 1, 0).transform.position));
		// Placing the player on wave 1's PlayerPosition ends the walk on the next run, with no
		// need to wait for it.
		level.player.transform.position = level.waves[1].transform.Find("PlayerPosition").position;
		Host.Run(0.05f);
		Assert.False(level.control.moving);
		Assert.True(level.bulletsHolder.activeSelf && level.magazines.activeSelf);
		Assert.True(level.anim.GetBool("CoverEnter"));
		level.State("CoverIdle");
		// The second body is fetched now, because after the first kill GetChild(1) would no longer
		// reach it.
		GameObject second = Body(level, 1, 1);
		Shot(Body(level, 1, 0));
		Host.Run(0.05f);
		Assert.Equal("3", level.medalsText.GetComponent<TextMesh>().text);
		// One of the two bots is down, so the bar is at half scale.
		Assert.Equal(0.5f, level.botsBar.transform.localScale.x);
		Shot(second);
		Host.Run(0.05f);
		// The wave stays at 1 after both kills and moves to 2 only once the ExitCoverRight state
		// runs.
		Assert.Equal(1, level.control.currentWave);
		level.State("ExitCoverRight");
		Host.Run(0.05f);
		Assert.Equal(2, level.control.currentWave);
		Assert.False(level.bots[1].activeSelf);
		Assert.True(level.bots[2].activeSelf);
		Assert.True(level.control.moving);
		Assert.Equal(0f, level.botsBar.transform.localScale.x);
		// The second entry of both arrays changes: waves saved 1→2, and medals 0→6 for two kills
		// at 3 each.
		Assert.Equal(new[] { 0, 2, 0 }, PlayerPrefsX.GetIntArray("Waves"));
		Assert.Equal(new[] { 0, 6, 0 }, PlayerPrefsX.GetIntArray("Medals"));
		Assert.True(level.waveCompleteMessage.activeSelf);
		Host.Run(0.5f);
		// Half a second later the wave complete message is partway along its slide, between x 0.5
		// and 2.5.
		Assert.InRange(level.waveCompleteMessage.transform.localPosition.x, 0.5f, 2.5f);
		level.WalkToCover();
		second = Body(level, 2, 1);
		Shot(Body(level, 2, 0));
		Shot(second);
		Host.Run(0.1f);
		// Clearing the last of the level's three waves sets gameDone and brings up the win screen.
		Assert.True(level.control.gameDone);
		Assert.NotNull(Scenes.Find("WinScreen(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ATapFiresBurstsWithAPauseBetweenAndALaserUntilTheMagazinesRunOut()
	{
		Level level = new Level();
		GameObject target = Target(new Vector3(6, 1, 12));
		level.WalkToCover();
		level.ShootState();
		// The two seconds let the shooting state settle before the tap.
		Host.Run(2);
		Host.Tap(target);
		List<float> shots = new List<float>();
		// The loop steps at 60 fps for up to 3 s and records the time of each shot. The count
		// starts at 18, and each match with 17 − shots.Count means one more bullet went: 18→17 is
		// shot 0, 17→16 is shot 1. Each drop is therefore recorded once.
		for (float t = 0; shots.Count < 6 && t < 3; t += 1 / 60f)
		{
			Host.Frame();
			if (level.control.bulletsPerWeapon[0] == 17 - shots.Count)
			{
				shots.Add(t);
				if (shots.Count == 1)
				{
					LineRenderer laser = Scenes.Find("Laser(Clone)").GetComponent<LineRenderer>();
					Assert.Equal(level.player.transform.Find("SpawnBulletPoint").position, laser.positions[0]);
					// The laser runs from the muzzle to the target box's near face, at z 12 − 0.5
					// = 11.5, with x inside the box's span of 5 to 7.
					Assert.Equal(11.5f, laser.positions[1].z, 3);
					Assert.InRange(laser.positions[1].x, 5, 7);
				}
				if (shots.Count == 4)
				{
					Assert.Equal(3, level.bulletsHolder.GetComponentsInChildren<SpriteRenderer>().Length);
				}
			}
		}
		Assert.Equal(6, shots.Count);
		// Shots within a burst come about 0.1 s apart. The longer gap between shots 2 and 3 shows
		// that bursts hold three shots.
		Assert.InRange(shots[1] - shots[0], 0.09f, 0.14f);
		Assert.InRange(shots[3] - shots[2], 0.55f, 0.7f);
		Host.Run(0.3f);
		Assert.Null(Scenes.Find("Laser(Clone)"));
		// After six shots the current magazine holds 6 and the magazine counter reads 1.
		Assert.Equal(6, level.control.bulletsPerMagazine[0]);
		Assert.Equal("1", level.magazineText.GetComponent<TextMesh>().text);
		Assert.Null(Scenes.Find("LostScreen(Clone)"));
		// Firing goes on without another tap until every bullet is spent. The level then ends as
		// lost: gameOver is set, the player mesh is hidden and the lost screen shows.
		Host.Run(5);
		Assert.Equal(0, level.control.bulletsPerWeapon[0]);
		Assert.Equal("0", level.magazineText.GetComponent<TextMesh>().text);
		Assert.True(level.control.gameOver);
		Assert.False(level.playerMesh.activeSelf);
		Assert.NotNull(Scenes.Find("LostScreen(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TapsWhileWalkingNearTheCameraOrOnThePlayerFireNothing()
	{
		Level level = new Level();
		// Moving wave 0's camera close makes the `near` target sit right in front of the camera.
		level.waves[0].transform.Find("CameraPosition").localPosition = new Vector3(0, 2, -8);
		GameObject far = Target(new Vector3(6, 1, 12));
		GameObject near = Target(new Vector3(-1.5f, 2, -5));
		Host.Run(2);
		level.ShootState();
		// The first tap comes while the player is still walking to cover, and like the near and
		// player taps after it, it fires nothing.
		Host.Tap(far);
		Host.Run(0.5f);
		level.WalkToCover();
		level.ShootState();
		Host.Run(2);
		Host.Tap(near);
		Host.Run(0.5f);
		Host.Tap(level.player);
		Host.Run(0.5f);
		Assert.Equal(18, level.control.bulletsPerWeapon[0]);
		Host.Tap(far);
		Host.Run(0.5f);
		// Only the tap on the far target fires, and it takes one burst of three: 18→15.
		Assert.Equal(15, level.control.bulletsPerWeapon[0]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PlayerBulletsKillBotsForTripleOrScopeDoubleMedalsAndBotBulletsHurtOnlyThePlayer()
	{
		Level level = new Level(1, 3);
		Host.Frame();
		GameObject[] bots = { Body(level, 0, 0), Body(level, 0, 1), Body(level, 0, 2) };
		Shot(bots[0]);
		// An ordinary kill gives 3 medals.
		Assert.Equal("3", level.medalsText.GetComponent<TextMesh>().text);
		level.view.useScope = true;
		// With the scope in use, a kill adds 2 instead (3 + 2 = 5). The bot bullet on bots[2]
		// kills nothing.
		Shot(bots[1]);
		Shot(bots[2], true);
		Host.Frame();
		Assert.Equal("5", level.medalsText.GetComponent<TextMesh>().text);
		// Unity's overloaded == reports destroyed objects as null, so the test compares with ==
		// null instead of using Assert.Null.
		Assert.True(bots[0] == null && bots[1] == null);
		Assert.False(bots[2] == null);
		Shot(level.player, true, 10);
		Assert.Equal(90, level.control.currentHealth);
		// A player bullet that meets a plain target is removed within one frame.
		BulletScript stray = Shot(Target(new Vector3(5, 0, 5)));
		Host.Frame();
		Assert.True(stray == null);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OnlyABulletsFirstContactCountsItsOtherColliderKillsThroughItsBodyAndItGoesInTime()
	{
		Level level = new Level(1, 2);
		Host.Frame();
		GameObject bot = level.bots[0].transform.GetChild(0).gameObject;
		// The extra collider on the bot's root object gives the bot a second collider besides its
		// BodyCollider.
		bot.AddComponent<BoxCollider>();
		BulletScript bullet = Shot(level.player, true, 10), free = Shot(null);
		// The bullet has already hit the player once, so these repeated touches on the player and
		// on bot 1 change nothing. Health stays 90, not 80, and bot 1 lives.
		Level.Touch(bullet.gameObject, level.player);
		Level.Touch(bullet.gameObject, Body(level, 0, 1));
		Shot(bot, true);
		Host.Frame();
		Assert.Equal(90, level.control.currentHealth);
		Assert.False(bot == null);
		Assert.False(Body(level, 0, 1) == null);
		// A player bullet on the bot's other collider still kills it and scores 3 medals, while
		// the bot bullet just before it did not.
		Shot(bot);
		Host.Frame();
		Assert.True(bot == null);
		Assert.Equal("3", level.medalsText.GetComponent<TextMesh>().text);
		Host.Run(2.1f);
		// By 2.1 s the bullet that hit the player is gone, while the one that touched nothing
		// remains. That one is gone 2 s later.
		Assert.True(bullet == null);
		Assert.False(free == null);
		Host.Run(2);
		Assert.True(free == null);
		Assert.Empty(Host.Errors);
	}
}
