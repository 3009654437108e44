/*
 * Controls a thrown grenade. Its first collision while the player's ShootScript reports a throw in
 * progress makes it explode: it pushes every rigidbody within radius, kills enemies it reaches and
 * plays a sound at the contact point. After destroyTimer seconds it clears that throw flag and
 * destroys itself.
 */
using UnityEngine;

public class GrenadeScript : MonoBehaviour {
	public bool canAnimate;
	public float yDif = 2f;
	public float animationSpeed = 10f;
	private bool goingUp = true;
	private Vector3 newPos;
	private Vector3 initPos;

	public float radius = 5f;
	public float explosionPower = 10f;
	private Vector3 explosionPos;
	private Collider[] colliders;

	public float destroyTimer = 2f;
	public float destroyTempTimer;

	private bool hit;
	private GameObject player;
	private GameObject grenadeEffect;

	private GameObject grenadeSound;

	void Start () {
		player = GameObject.Find("Player").gameObject;
	}

	void Update () {
		if (hit) {
			// The timer only advances after the explosion. For example, with destroyTimer 2 the
			// grenade lasts about two seconds after impact.
			if (destroyTempTimer + Time.deltaTime < destroyTimer) {
				destroyTempTimer += Time.deltaTime;
			} else {
				player.GetComponent<ShootScript>().isThrowingGrenade = false;
				Debug.Log("grenadeDestroyed");
				Destroy(gameObject);
			}
		}

	}

	void AddGrenadeSound(Vector3 pos) {
		grenadeSound = Instantiate(Resources.Load("Sounds/grenadeExplosion")) as GameObject;
		grenadeSound.transform.position = pos;
		grenadeSound.GetComponent<InGameSounds>().PlaySound();
	}

	/// <summary>
	/// Records the start position and a target yDif units higher, then sets canAnimate.
	/// </summary>
	public void CanStartAnimate() {
		initPos = transform.position;
		newPos = new Vector3(initPos.x, initPos.y + yDif, initPos.z);
		canAnimate = true;
	}

	public void ApplyExploasionForce() {
		Debug.Log("Explode");
		// The grenade is hidden and frozen in place but kept alive, so the effect parented to it
		// below stays until the timed destroy.
		gameObject.GetComponent<MeshRenderer>().enabled = false;
		rigidbody.isKinematic = true;
		gameObject.GetComponent<CapsuleCollider>().enabled = true;

		grenadeEffect = Instantiate(Resources.Load("Weapons/GrenadeEffect")) as GameObject;
		grenadeEffect.transform.parent = transform;
		grenadeEffect.transform.localPosition = new Vector3(0, 0, 0);
		grenadeEffect.transform.localEulerAngles = new Vector3(0,0,0);

		explosionPos = transform.position;
		colliders = Physics.OverlapSphere(explosionPos, radius);
		foreach(Collider hitCollider in colliders) {
			if(hitCollider && hitCollider.rigidbody) {
				// The 3.0 upwards modifier lifts bodies as they are pushed. Enemies are killed
				// through their BodyCollider child's EnemyCollider, so grenade kills count toward
				// the wave like head shots.
				hitCollider.rigidbody.AddExplosionForce(explosionPower, explosionPos, radius, 3.0f);
				if (hitCollider.gameObject.tag == "enemy") {

					hitCollider.gameObject.transform.FindChild("BodyCollider").gameObject.GetComponent<EnemyCollider>().KillBot();
				}
			}
		}
	}

	void OnCollisionEnter (Collision other){ 
		if (player.GetComponent<ShootScript>().isThrowingGrenade){
			if (!hit) {
				hit = true;
				ApplyExploasionForce();
				AddGrenadeSound(other.contacts[0].point);
			}

		}

	}
}
