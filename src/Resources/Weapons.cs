/*
 * Builds the weapon prefabs, and the bot effect, that Resources.Load finds by the paths in their
 * Asset attributes. Each is a new GameObject holding only the physics parts and scripts given
 * here, and GrenadeEffect and HolyShineBot are empty named objects.
 */
using UnityEngine;

/// <summary>
/// The weapon prefabs under Resources/Weapons and the bot death effect under Resources/Bots.
/// </summary>
public static class Weapons {

	[Asset("Weapons/Bullet1")]
	public static GameObject Bullet1 () {
		GameObject bullet = new GameObject("Bullet1");
		bullet.tag = "bullet";
		// Gravity is off, so the bullet does not drop. Its collider is a trigger, so it reports
		// contacts without colliding with what it passes.
		bullet.AddComponent<Rigidbody>().useGravity = false;
		BoxCollider collider = bullet.AddComponent<BoxCollider>();
		collider.isTrigger = true;
		collider.size = new Vector3(0.1f, 0.1f, 0.1f);
		bullet.AddComponent<BulletScript>();
		return bullet;
	}

	[Asset("Weapons/Grenade")]
	public static GameObject Grenade () {
		GameObject grenade = new GameObject("Grenade");
		grenade.AddComponent<Rigidbody>();
		CapsuleCollider collider = grenade.AddComponent<CapsuleCollider>();
		collider.radius = 0.1f;
		collider.height = 0.3f;
		grenade.AddComponent<MeshRenderer>();
		grenade.AddComponent<GrenadeScript>();
		return grenade;
	}

	[Asset("Weapons/GrenadeEffect")]
	public static GameObject GrenadeEffect () {
		return new GameObject("GrenadeEffect");
	}

	[Asset("Weapons/MissileProj")]
	public static GameObject MissileProj () {
		GameObject missile = new GameObject("MissileProj");
		missile.AddComponent<Rigidbody>().useGravity = false;
		return missile;
	}

	[Asset("Bots/HolyShineBot")]
	public static GameObject HolyShineBot () {
		return new GameObject("HolyShineBot");
	}
}
