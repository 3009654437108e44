/*
 * Handles the player's shooting and grenade input. Each frame Update raycasts from the pointer,
 * picks an aim point, faces the player toward it and starts the shoot animation. Once the
 * animator's CanShoot value passes 0.8, Shoot fires bullets in timed bursts. Ammo lives in
 * PlayerControlScript arrays indexed by currentWeapon: each shot takes one from the magazine and
 * the total, and an empty magazine triggers ReloadWeapon, which kills the player when no spare
 * magazine is left. A click on layer-8 ground spawns a held grenade, and GrenadeApplyForce
 * launches it later in the throw animation.
 */
using UnityEngine;

public class ShootScript : MonoBehaviour {

	public float cameraZoomTime = 2.0f;
	public float cameraMoveSpeed = 10.0f;
	public float cameraGetInputTimer = 0.2f;
	public float maxCamRotateAngleX = 20.0f;
	public float maxCamRotateAngleY = 30.0f;
	/// <summary>
	/// Set to this object's transform in Start; every ammo and state lookup goes through its
	/// PlayerControlScript.
	/// </summary>
	private Transform player;
	public Transform bullet;
	public GameObject spawnPoint;
	/// <summary>
	/// Indexed by currentWeapon, so it needs an entry for every weapon index PlayerControlScript
	/// can report; the value is the force given to each bullet's AddForce.
	/// </summary>
	public float[] projectileSpeed;
	private Animator anim;
	/// <summary>
	/// Last aim point from a Fire1 or Fire3 raycast hit; unscoped bullets in Shoot fly toward it,
	/// and it is also passed to WeaponRay.
	/// </summary>
	private Vector3 hitPoint;
	private int currentWeapon;
	private float fireRate;
	private float timeBetweenFireRate;
	/// <summary>
	/// Seconds between bullets inside one burst, computed as 1 / fireRate in ChangeWeapon.
	/// </summary>
	private float timeBetweenSpawnBullet;
	private float timeBetweenSpawnBulletTimer;
	private float timeBetweenFireRateTimer;
	private float timeBetweenFireRateTempTimer;
	/// <summary>
	/// Burst size; currentBullet counts the shots of the current burst and goes back to 0 after the
	/// pause between bursts.
	/// </summary>
	private int bulletsPerRate;
	private int currentBullet;
	public bool reloadingWeapon;
	/// <summary>
	/// Set by CheckInput when a shot is requested; Update only calls Shoot while it is set.
	/// </summary>
	private bool bulletSpawn;
	public float cameraZoomTimerEffect;
	private bool cameraMoving;
	private float cameraMoveTimer;
	private Vector3 lastHitPoint;
	public GameObject[] gunsDisplay;
	public GameObject moveScopeButton;
	/// <summary>
	/// While true, both shooting inputs in CheckInput and the Shoot call in Update are blocked.
	/// </summary>
	public bool canThrowGrenade;
	public bool isThrowingGrenade;
	public GameObject grenadeZone;
	public Vector3 grenadeDropPoint;
	public Transform grenadeSpawnPoint;
	public GameObject grenadeProjectile;
	public float grenadeSpeed;
	private bool shootingDone = true;
	/// <summary>
	/// Keeps GrenadeApplyForce from launching the same grenade more than once while the animation
	/// value stays above 1.
	/// </summary>
	public bool grenadeForceApplied;
	public int damagePerBullet;
	public GameObject shootSound;
	public GameObject reloadSound;

	private GameObject scopeButton;


	void Start () {

		player = transform;
		anim = player.GetComponent<Animator>();
		grenadeZone.SetActive(false);
		// GameObject.Find returns null when no object has that name, so reading .gameObject would
		// throw here and ChangeWeapon below would not run.
		scopeButton = GameObject.Find("ScopeButton").gameObject;
		ChangeWeapon();

	}

	/// <summary>
	/// Copies the selected weapon's stats from PlayerControlScript into local fields. Call it again
	/// after currentWeapon changes, or Shoot keeps the old timing. Example: a fireRate of 5 gives
	/// 0.2 s between bullets. A fireRate of 0 gives float infinity, so no bullet would ever spawn.
	/// </summary>
	public void ChangeWeapon(){
		currentWeapon = player.GetComponent<PlayerControlScript>().currentWeapon;
		fireRate = player.GetComponent<PlayerControlScript>().weaponsFireRate[currentWeapon];
		timeBetweenFireRate = player.GetComponent<PlayerControlScript>().timeBetweenFireRate[currentWeapon];
		bulletsPerRate = player.GetComponent<PlayerControlScript>().bulletsPerRate[currentWeapon];
		timeBetweenSpawnBullet = 1.0f / fireRate;
		damagePerBullet = player.GetComponent<PlayerControlScript>().damagePerBullet;
	}

	/// <summary>
	/// Each shot creates a new sound object at the main camera's local origin and plays it; this
	/// script does not destroy it.
	/// </summary>
	private void AddShootSound(){
		shootSound = Instantiate(Resources.Load("Sounds/playerShoot")) as GameObject;
		shootSound.transform.parent = Camera.main.transform;
		shootSound.transform.localPosition = new Vector3(0,0,0);
		shootSound.GetComponent<InGameSounds>().PlaySound();
	}

	private void AddReloadSound(){
		reloadSound = Instantiate(Resources.Load("Sounds/playerReload")) as GameObject;
		reloadSound.transform.parent = Camera.main.transform;
		reloadSound.transform.localPosition = new Vector3(0,0,0);
		reloadSound.GetComponent<InGameSounds>().PlaySound();
	}

	/// <summary>
	/// Fires one bullet from the camera position toward the ThirdPersonCamera gunScope and narrows
	/// the field of view to 32. It has no timer, so every call spawns a bullet.
	/// </summary>
	public void ShootWithScope(){
		GameObject bulletCopy = Instantiate(Resources.Load("Weapons/Bullet1")) as GameObject;
		Camera.main.fieldOfView = 32.0f;
		spawnPoint = transform.FindChild("SpawnBulletPoint").gameObject;

		bulletCopy.transform.position = Camera.main.transform.position;
		bulletCopy.transform.localEulerAngles = new Vector3(0,0,0);
		bulletCopy.transform.LookAt(Camera.main.GetComponent<ThirdPersonCamera>().gunScope.transform.position);
		bulletCopy.GetComponent<BulletScript>().damagePerBullet = damagePerBullet;
		bulletCopy.rigidbody.AddForce(bulletCopy.transform.forward * projectileSpeed[currentWeapon]);

		AddShootSound();

		// The magazine is decremented only while it is above zero, and the weapon total follows
		// it. When the magazine reaches zero, the weapon reloads at once.
		if(player.GetComponent<PlayerControlScript>().bulletsPerMagazine[currentWeapon] > 0){
			player.GetComponent<PlayerControlScript>().bulletsPerMagazine[currentWeapon]--;
			if(player.GetComponent<PlayerControlScript>().bulletsPerWeapon[currentWeapon] > 0){
				player.GetComponent<PlayerControlScript>().bulletsPerWeapon[currentWeapon]--;
			}
			if(player.GetComponent<PlayerControlScript>().bulletsPerMagazine[currentWeapon] == 0){
				ReloadWeapon(currentWeapon);
			}
		}
	}

	/// <summary>
	/// Called every frame from Update while a shot is pending, and runs bursts with two timers.
	/// Example: fireRate 5 and bulletsPerRate 3 spawn three bullets about 0.2 s apart. The else
	/// branch then waits timeBetweenFireRate seconds before currentBullet returns to 0.
	/// </summary>
	public void Shoot(){

		// Verifica se ainda tem balas no player.
		if(player.GetComponent<PlayerControlScript>().bulletsPerWeapon[currentWeapon] > 0){

			if(currentBullet < bulletsPerRate){
				// Starts from zero, so even the first bullet of a burst waits at least one
				// interval.
				timeBetweenSpawnBulletTimer += Time.deltaTime;
				if(timeBetweenSpawnBulletTimer > timeBetweenSpawnBullet){
					GameObject bulletCopy = Instantiate(Resources.Load("Weapons/Bullet1")) as GameObject;

					// Unscoped shots start at the SpawnBulletPoint child and aim at hitPoint;
					// scoped shots start at the camera and aim at gunScope.
					if(!Camera.main.GetComponent<ThirdPersonCamera>().useScope){
						spawnPoint = transform.FindChild("SpawnBulletPoint").gameObject;
						bulletCopy.transform.position = spawnPoint.transform.position;
						bulletCopy.transform.eulerAngles = new Vector3(0,0,0);
						bulletCopy.transform.LookAt(hitPoint);
					}else{
						spawnPoint = transform.FindChild("SpawnBulletPoint").gameObject;
						bulletCopy.transform.position = Camera.main.transform.position;
						bulletCopy.transform.eulerAngles = new Vector3(0,0,0);
						bulletCopy.transform.LookAt(Camera.main.GetComponent<ThirdPersonCamera>().gunScope.transform.position);
					}
					// WeaponRay gets the aim point and muzzle position for every bullet spawned,
					// scoped or not.
					player.GetComponent<WeaponRay>().hitPoint = hitPoint;
					player.GetComponent<WeaponRay>().shoot = true;
					player.GetComponent<WeaponRay>().spawnPos.position = spawnPoint.transform.position;
					bulletCopy.GetComponent<BulletScript>().damagePerBullet = damagePerBullet;
					bulletCopy.rigidbody.AddForce(bulletCopy.transform.forward * projectileSpeed[currentWeapon]);

					currentBullet++;
					// Reset after each bullet, so the next one waits a full interval.
					timeBetweenSpawnBulletTimer = 0;

					AddShootSound();

					if(player.GetComponent<PlayerControlScript>().bulletsPerMagazine[currentWeapon] > 0){
						player.GetComponent<PlayerControlScript>().bulletsPerMagazine[currentWeapon]--;
						if(player.GetComponent<PlayerControlScript>().bulletsPerWeapon[currentWeapon] > 0){
							player.GetComponent<PlayerControlScript>().bulletsPerWeapon[currentWeapon]--;
						}
						if(player.GetComponent<PlayerControlScript>().bulletsPerMagazine[currentWeapon] == 0){
							ReloadWeapon(currentWeapon);
						}
					}
				}

			// Verifica se o timer de disparo acabou para disparar novamente
			}else{
				
				// The wait between bursts is the timeBetweenFireRate copied from the weapon stats.
				timeBetweenFireRateTempTimer += Time.deltaTime;
				if(timeBetweenFireRateTempTimer > timeBetweenFireRate){
					currentBullet = 0;
					timeBetweenFireRateTempTimer = 0;
				}

				//Pausa do tiro pra usar o powerup

				if(player.GetComponent<PlayerControlScript>().powerUpOnHold){
					player.GetComponent<PlayerControlScript>().collectPowerUps();
				}

				//Verifica se o magazine tem balas
				if(player.GetComponent<PlayerControlScript>().bulletsPerMagazine[currentWeapon] <= 0){
					ReloadWeapon(currentWeapon);
				}
			}

		//Trigga o gameover
		}else{
			// With no bullets left for the current weapon, the round ends here.
			player.GetComponent<PlayerControlScript>().gameOver = true;
			player.GetComponent<PlayerControlScript>().KillPlayer();
		}
	}

	/// <summary>
	/// Uses one spare magazine, refills bulletsPerMagazine to maxBulletsPerMagazine and writes the
	/// spare count to the TextToShow text mesh. Example: 3 spare and a max of 30 leave 2 spare, 30
	/// loaded, with "2" shown. With no spare magazine, the display still updates and the player is
	/// killed.
	/// </summary>
	public void ReloadWeapon(int currWeapon){

		//Verifica se ainda tem magazine
		if(player.GetComponent<PlayerControlScript>().magazineHolderPerWeapon[currentWeapon] > 0){
			AddReloadSound();
			player.GetComponent<PlayerControlScript>().magazineHolderPerWeapon[currentWeapon]--;
			player.GetComponent<PlayerControlScript>().bulletsPerMagazine[currentWeapon] = player.GetComponent<PlayerControlScript>().maxBulletsPerMagazine[currentWeapon];
			player.GetComponent<PlayerControlScript>().magazinesDisplay[currentWeapon].transform.FindChild("TextToShow").gameObject.GetComponent<TextMesh>().text = player.GetComponent<PlayerControlScript>().magazineHolderPerWeapon[currentWeapon].ToString();
		
		//Game Over
		}else{
			Debug.Log("reload"+player.GetComponent<PlayerControlScript>().magazineHolderPerWeapon[currentWeapon]);
			player.GetComponent<PlayerControlScript>().magazinesDisplay[currentWeapon].transform.FindChild("TextToShow").gameObject.GetComponent<TextMesh>().text = player.GetComponent<PlayerControlScript>().magazineHolderPerWeapon[currentWeapon].ToString();
			player.GetComponent<PlayerControlScript>().gameOver = true;
			player.GetComponent<PlayerControlScript>().KillPlayer();
		}
	}

	//Pega a distancia entre dois pontos
	private float GetDistance(Vector3 point1, Vector3 point2){
		return Vector3.Distance(point1, point2);
	}

	/// <summary>
	/// Casts a ray from the pointer every frame. Unless the first hit is tagged as a UI button or
	/// the player, Fire3 toggles the scope zoom and Fire1 requests a normal shot. Both turn the
	/// player toward the hit and pick the left or right shoot animation from shootingLeft.
	/// </summary>
	private void CheckInput(int touchValue){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		//Mira pra matar
		if(Physics.Raycast(ray, out hit) &&
		   //Verifica se não clicou onde não tem hitpoint pra matar
		   hit.transform.gameObject.tag != "scopeButton" &&
		   hit.transform.gameObject.tag != "resetButton" &&
		   hit.transform.gameObject.tag != "closeScopeButton" &&
		   hit.transform.gameObject.tag != "shootScopeButton" &&
		   hit.transform.gameObject.tag != "player" &&
		   hit.transform.gameObject.tag != "grenadeButton"){

			//Mira pra atirar (Zoom)
			if(Input.GetButtonUp("Fire3") && !player.GetComponent<PlayerControlScript>().moving && !canThrowGrenade){
				hitPoint = hit.point;
				player.GetComponent<PlayerControlScript>().tapToShootShown = true;
				player.transform.LookAt(hitPoint);
				// Fire3 while zoomed only turns the scope and zoom off. When not zoomed, it shows
				// gunScope, turns the camera toward the target and starts the shot animation.
				if(Camera.main.GetComponent<ThirdPersonCamera>().cameraZoom){
					Camera.main.GetComponent<ThirdPersonCamera>().useScope = false;	
					Camera.main.GetComponent<ThirdPersonCamera>().cameraZoom = false;
					
				}else{
					Camera.main.GetComponent<ThirdPersonCamera>().gunScope.SetActive(true);
					Camera.main.GetComponent<ThirdPersonCamera>().useScope = true;
					Camera.main.transform.LookAt(hitPoint);
					Camera.main.GetComponent<ThirdPersonCamera>().cameraZoom = true;
					if(player.GetComponent<PlayerControlScript>().shootingLeft){
						anim.SetBool("ShootLeft", true);
						anim.SetBool("ShootRight", false);
						bulletSpawn = true;
					}else{
						anim.SetBool("ShootRight", true);
						anim.SetBool("ShootLeft", false);
						bulletSpawn = true;
					}
				}
			}


			//Mira pra atirar (Normal)
			if(Input.GetButtonUp("Fire1") && !player.GetComponent<PlayerControlScript>().moving && !canThrowGrenade &&
				player.GetComponent<PlayerControlScript>().grenadeButtonShown &&
				player.GetComponent<PlayerControlScript>().grenadeZoneShown &&
				player.GetComponent<PlayerControlScript>().zoomButtonShown
			){
				hitPoint = hit.point;
				// Targets within 5 units of the camera are ignored.
				if(GetDistance(hitPoint, Camera.main.transform.position) > 5){
					player.GetComponent<PlayerControlScript>().tapToShootShown = true;
					player.transform.LookAt(hitPoint);
					if(player.GetComponent<PlayerControlScript>().shootingLeft){
						anim.SetBool("ShootLeft", true);
						anim.SetBool("ShootRight", false);
						bulletSpawn = true;
					}else{
						anim.SetBool("ShootRight", true);
						anim.SetBool("ShootLeft", false);
						bulletSpawn = true;
					}
				}
			}
		}

		// 256 is bit 8, so only colliders on layer 8 count as grenade ground.
		int grenadeGroundMask = 256;
		//Joga a granada quando clica no plano da pista.
		if(Physics.Raycast(ray, out hit, Mathf.Infinity, grenadeGroundMask) && !isThrowingGrenade && Input.GetButtonUp("Fire1")){
			isThrowingGrenade = true;
			player.GetComponent<PlayerControlScript>().grenadeZoneShown = true;
			grenadeDropPoint = hit.point;
			ThrowGrenade();
		}

	}

	/// <summary>
	/// With grenades left, it uses one, starts the Grenade animation and spawns a grenade at
	/// grenadeSpawnPoint under that point's parent. The collider and gravity are off, so the
	/// grenade stays in place until GrenadeApplyForce releases it. With none left, nothing happens.
	/// </summary>
	public void ThrowGrenade(){
		//Verifica se existe alguma granada
		if(player.GetComponent<PlayerControlScript>().currentGrenades > 0){
			player.GetComponent<PlayerControlScript>().currentGrenades--;
			anim.SetBool("Grenade", true);

			grenadeProjectile = Instantiate(Resources.Load("Weapons/Grenade")) as GameObject;
			
			grenadeProjectile.GetComponent<CapsuleCollider>().enabled = false;

			grenadeProjectile.transform.parent = grenadeSpawnPoint.transform.parent;

			grenadeProjectile.transform.position = grenadeSpawnPoint.transform.position;
			grenadeProjectile.transform.rotation = grenadeSpawnPoint.transform.rotation;
			grenadeProjectile.transform.LookAt(grenadeDropPoint);

			grenadeProjectile.rigidbody.useGravity = false;

			player.GetComponent<PlayerControlScript>().SetGrenadesDisplay();
		}

	}

	/// <summary>
	/// Componentwise average, e.g. (0,0,0) and (10,0,4) give (5,0,2).
	/// </summary>
	private Vector3 GetMidBetweenPoints(Vector3 p1, Vector3 p2){
		Vector3 newPoint = new Vector3((p1.x + p2.x)/2f, (p1.y + p2.y)/2f, (p1.z + p2.z)/2f);
		return newPoint;
	}

	/// <summary>
	/// Releases the held grenade once the animator's GrenadeThrow value passes 1. It aims at a
	/// point above the midpoint of the flattened player and drop positions, at a height of the 3D
	/// distance / 3.2. Example: player at (0,0,0), drop at (16,0,0) gives an aim point of (8,5,0),
	/// so the grenade leaves rising.
	/// </summary>
	public void GrenadeApplyForce(){
		//O forceApplied evita que fique chamando pra arremessar varias vezes
		if(!grenadeForceApplied && anim.GetFloat("GrenadeThrow") > 1.0f){
			Vector3 point1 = new Vector3(transform.position.x, 0, transform.position.z);
			Vector3 point2 = new Vector3(grenadeDropPoint.x, 0, grenadeDropPoint.z);
			float angleHeight = GetDistance(transform.position, grenadeDropPoint) / 2 / 1.6f;

			Vector3 newHitPoint = GetMidBetweenPoints(point1, point2);
			newHitPoint.y = angleHeight;

			grenadeForceApplied = true;
			// Moved under the player's parent, with gravity and the collider back on before the
			// force is applied.
			grenadeProjectile.transform.parent = player.transform.parent;
			grenadeProjectile.rigidbody.useGravity = true;
			grenadeProjectile.GetComponent<CapsuleCollider>().enabled = true;

			grenadeProjectile.transform.LookAt(newHitPoint);
			grenadeProjectile.rigidbody.AddForce(grenadeProjectile.transform.forward * grenadeSpeed);		
		}
	}


	public void CanThrowGrenade(){
		grenadeZone.SetActive(true);
		// Keeps only the Y rotation, so the zone lies flat whatever its parent's tilt.
		grenadeZone.transform.eulerAngles = new Vector3(0, grenadeZone.transform.eulerAngles.y, 0);
	}
	public void DeactivateThrowGrenade(){
		grenadeZone.SetActive(false);
	}

	/// <summary>
	/// Input and shooting run only while the game is live: not over, not done, not paused and
	/// accepting input.
	/// </summary>
	void Update () {
		if(!player.GetComponent<PlayerControlScript>().gameOver && player.GetComponent<PlayerControlScript>().canReceiveInput && !player.GetComponent<PlayerControlScript>().gameDone && !player.GetComponent<PlayerControlScript>().gamePaused){
			CheckInput(0);

			// Shoot flags set by a Fire1 release last only that frame unless the camera is zoomed,
			// so the zoom animation holds.
			if(!Input.GetButtonUp("Fire1") && !Camera.main.GetComponent<ThirdPersonCamera>().cameraZoom){
				anim.SetBool("ShootLeft", false);
				anim.SetBool("ShootRight", false);
			}

			// Shoot waits for the animator's CanShoot value to pass 0.8. Scoped or moving players
			// never reach Shoot here.
			if(bulletSpawn && anim.GetFloat("CanShoot") > 0.8f  && !canThrowGrenade && player.GetComponent<PlayerControlScript>().canShoot){
				if(!Camera.main.GetComponent<ThirdPersonCamera>().useScope &&  !player.GetComponent<PlayerControlScript>().moving){
					Shoot();
				}
			}
		}else{
			// Outside live play, the shoot animation is cleared unless the wave is complete.
			if(!player.GetComponent<PlayerControlScript>().waveComplete){
				anim.SetBool("ShootLeft", false);
				anim.SetBool("ShootRight", false);
			}
		}
    }

    public void EndScopeShoot(){
		anim.SetBool("ShootLeft", false);
		anim.SetBool("ShootRight", false);
	}
}
