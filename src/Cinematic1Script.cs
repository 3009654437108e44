/*
 * Runs a one-time cutscene when the player enters this trigger. In phase one, the train glides
 * toward trainLastPos while the camera is pointed at it. Once camPos2 is true, phase two points
 * the camera at the tower, launches a missile, swaps the before and after scenery, and shakes the
 * camera. When the tower timer runs out, the wave is marked complete and the camera is handed
 * back.
 */
using UnityEngine;

public class Cinematic1Script : MonoBehaviour {

	public GameObject train;
	public Transform trainLastPos;
	public float trainSpeed;	
	public Transform trainLookAt;

	public GameObject tower;
	public Transform spawnPoint;
	public Transform towerLookAt;

	public GameObject player; //just to disable player control
	public GameObject cam; //just to disable player control
	public Vector3 lastCamLookAt; //we will change camera target to tower, and get last value to back it after the cine

	public bool cineStarted;
	public bool camPos2; 

	public float camRangeEffect = 0.5f;

	public bool projectileSpawn = false;
	GameObject projectile;
	public float projectileSpeed;
	GameObject trainExplosionSound;

	GameObject missileFlySound;

	public GameObject beforeExplosionObject;
	public GameObject afterExplosionObject;

	public float towerLookAtTimer;
	float towerLookAtTimerTemp;
	Vector3 oldCamPos;
	Vector3 newCamPos;
	float camOldSmooth;

	bool cineDone = false;

	// Use this for initialization
	void Start () {

		player = GameObject.Find ("Player").gameObject;
		cam = Camera.main.gameObject;

		if(beforeExplosionObject != null)
			beforeExplosionObject.SetActive(true);
		if(afterExplosionObject != null)
			afterExplosionObject.SetActive(false);
	}

	bool explosionSoundAdded = false;


	// Update is called once per frame
	void Update () {

		if(cineStarted == true && cineDone == false)
		{
			//1. move train, look to front of th train
			if(camPos2 == false)
			{
				// Lerp with deltaTime*trainSpeed closes a fixed fraction of the remaining gap each
				// frame, so the train slows as it nears trainLastPos. With trainSpeed 2 at 50 fps,
				// it covers 4% of the gap per frame.
				train.transform.position = Vector3.Lerp(train.transform.position , trainLastPos.position , Time.deltaTime * trainSpeed);

				cam.GetComponent<ThirdPersonCamera>().cameraCinematicPos = trainLookAt;
				cam.GetComponent<ThirdPersonCamera>().hasCinematic = true;

				// The camera position is recorded every frame of phase one, so both the shake and
				// the final restore use the last position before the tower shot.
				oldCamPos = cam.transform.position;
			}
			else //gor tower and shake camera + spawn projectile to ended train
			{
				cam.GetComponent<ThirdPersonCamera>().cameraCinematicPos = towerLookAt;

				if(towerLookAtTimerTemp + Time.deltaTime < towerLookAtTimer)
				{
					towerLookAtTimerTemp += Time.deltaTime;

					// With towerLookAtTimer 3, the missile launches after 2 seconds, the shake and
					// explosion sound start after about 2.31, and the cinematic ends at 3.
					if(towerLookAtTimerTemp > towerLookAtTimer / 1.5f && projectileSpawn == false)
					{
					//spawn projectiles
						projectile = Instantiate(Resources.Load("Weapons/MissileProj")) as GameObject;
						projectile.transform.position = spawnPoint.transform.position;
						projectile.transform.eulerAngles = new Vector3(0 , 0, 0);

					// The missile is aimed before Destroy(train). Unity removes the train only at
					// the end of the frame, so its position can still be read here.
					projectile.transform.LookAt(train.transform.position);

					projectile.GetComponent<Rigidbody>().AddForce (projectile.transform.forward * projectileSpeed);
					
					projectileSpawn = true;
						// The fly sound is parented to the projectile, so it must follow the
						// Instantiate above.
						AddMissileFlySound();
						afterExplosionObject.SetActive (true);
						beforeExplosionObject.SetActive(false);
						Destroy(train);
				}
					if(towerLookAtTimerTemp > towerLookAtTimer / 1.3f)
					{
						if(explosionSoundAdded == false)
						{
							explosionSoundAdded = true;
							AddTrainExplosionSound();
						}
						//shake camera
						newCamPos.x = Random.Range(oldCamPos.x , oldCamPos.x + camRangeEffect);
						newCamPos.y = Random.Range(oldCamPos.y , oldCamPos.y + camRangeEffect);
						newCamPos.z = Random.Range(oldCamPos.z , oldCamPos.z + camRangeEffect);
						
						// Rotation is saved and reapplied, so the shake moves the camera without
						// turning it.
						Quaternion tempRot = cam.transform.rotation;
						cam.transform.position = newCamPos;
						cam.transform.rotation = tempRot;
					}
				}
				else
				{	
					// Ends the cutscene: it tells the player the wave is complete, puts the camera
					// back at oldCamPos and returns it to normal control. Setting cineDone keeps
					// it from ever running again.
					player.GetComponent<PlayerControlScript>().waveComplete = true;

					//back to the camera as it was and back to the player as it was

					cam.transform.position = oldCamPos;
					cam.GetComponent<ThirdPersonCamera>().hasCinematic = false;

					cineStarted = false;
					cineDone = true;

					Debug.Log("Complete");
				}
			}
		}
	}

	void AddMissileFlySound()
	{
		missileFlySound = Instantiate(Resources.Load("Sounds/missileFly")) as GameObject;
		missileFlySound.transform.parent = projectile.transform;
		missileFlySound.transform.localPosition = new Vector3(0 , 0 , 0);
		missileFlySound.GetComponent<InGameSounds>().PlaySound();
	}

	void AddTrainExplosionSound()
	{
		trainExplosionSound = Instantiate(Resources.Load("Sounds/trainExplosion")) as GameObject;
		trainExplosionSound.transform.parent = Camera.main.transform;
		trainExplosionSound.transform.localPosition = new Vector3(0 , 0 , 0);
		trainExplosionSound.GetComponent<InGameSounds>().PlaySound();
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "player")
		{
			if(cineStarted == false && cineDone == false)
			{
				// The camera target is captured only on the first entry, because cineStarted and
				// cineDone block any re-trigger.
				lastCamLookAt = cam.GetComponent<ThirdPersonCamera>().cameraLookAt.position;
				cineStarted = true;
			}
		}
	}
}
