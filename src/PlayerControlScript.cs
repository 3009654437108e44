/*
 * Runs a cover-shooter player character by reading the base animator layer's current state hash on
 * each FixedUpdate and reacting to it. It sets animator bools, the collider height, the HUD, and
 * flags other scripts read, such as canShoot, canReceiveInput, canTakeDamege and the grenade phase
 * flags. Start loads per-level progress from PlayerPrefsX arrays, fills ammo and grenade counts,
 * enables only the current wave's bots, then calls InitWave to take move, cover and camera targets
 * from that wave's ColliderScript. In each wave the player walks to movePosition and enters cover;
 * setting waveComplete makes GetNextWave leave cover, advance, reinitialise and save. A health of
 * zero or clearing the last wave stops the per-tick logic and shows a lost or win screen.
 */
using System;
using UnityEngine;

/// <summary>
/// Unity adds these components when the script is attached; Start reads the Animator and
/// CapsuleCollider with GetComponent.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Animator))]


public class PlayerControlScript : MonoBehaviour
{
	
	// Public variables accessed by the Inspector
	public float animSpeed = 1.5f;				// a public setting for overall animator animation speed
	public float lookSmoother = 3f;				// a smoothing setting for camera motion
	public bool useCurves;						// Set this to true if using curves in your model
	
	// Private statez
	public Animator anim;							// a reference to the animator on the character	
	/// <summary>
	/// Refreshed at the start of every active FixedUpdate; each state check in this class compares
	/// its nameHash against the static hashes below.
	/// </summary>
	private AnimatorStateInfo currentBaseState;			// a reference to the current state of the animator, used for base layer
	private AnimatorStateInfo layer2CurrentState;	// a reference to the current state of the animator, used for layer 2
	private CapsuleCollider col;				// a reference to the capsule collider of the character
	
	// Named internal references to the animator states for comparing animations and events
	static int idleState = Animator.StringToHash ("Base Layer.Idle");
	static int locoState = Animator.StringToHash ("Base Layer.Locomotion");
	static int jumpState = Animator.StringToHash ("Base Layer.Jump");
	static int jumpDownState = Animator.StringToHash ("Base Layer.JumpDown");
	static int fallState = Animator.StringToHash ("Base Layer0.Fall");
	static int rollState = Animator.StringToHash ("Base Layer0.Roll");
	static int rollState0 = Animator.StringToHash ("Base Layer.Roll0");
	
	/// <summary>
	/// Hashes of full "Layer.State" paths computed once; a comparison only matches if the animator
	/// controller has a state at exactly that path.
	/// </summary>
	static int coverEnterState = Animator.StringToHash ("Base Layer.EnterCover");
	static int coverIdleState = Animator.StringToHash ("Base Layer.CoverIdle");
	static int coverShootLeftState = Animator.StringToHash ("Base Layer.CoverShootLeft");
	static int coverShootRightState = Animator.StringToHash ("Base Layer.CoverShootRight");
	static int returnToCoverState = Animator.StringToHash ("Base Layer.ReturnToCover");
	static int exitCoverLeftState = Animator.StringToHash ("Base Layer.ExitCoverLeft");
	static int exitCoverRightState = Animator.StringToHash ("Base Layer.ExitCoverRight");
	static int coverIdleDone = Animator.StringToHash ("Base Layer.CoverIdleDone");
	static int coverIdlePos1 = Animator.StringToHash("Base Layer.CoverPos1");
	static int coverIdlePos2 = Animator.StringToHash("Base Layer.CoverPos2");
	static int exitCoverLeftEndState = Animator.StringToHash("Base Layer.ExitCoverLeftEnd");
	static int exitCoverRightEndState = Animator.StringToHash("Base Layer.ExitCoverRightEnd");
	static int returnCoverLeftBeginState = Animator.StringToHash("Base Layer.ReturnCoverLeftBegin");
	static int returnCoverRightBeginState = Animator.StringToHash("Base Layer.ReturnCoverRightBegin");
	
	/// <summary>
	/// While the base layer is in one of these four states, FixedUpdate makes the matching
	/// grenade*Active flag the only one set to true.
	/// </summary>
	static int grenadeSpawnState = Animator.StringToHash("Base Layer.GrenadeSpawn");
	static int grenadePlayState = Animator.StringToHash("Base Layer.GrenadePlay");
	static int grenadeThrowState = Animator.StringToHash("Base Layer.GrenadeThrow");
	static int grenadeCoverState = Animator.StringToHash("Base Layer.GrenadeCover");
	
	/// <summary>
	/// Compared with layer2CurrentState, which is only read when the animator has exactly two
	/// layers.
	/// </summary>
	static int waveState = Animator.StringToHash ("Layer2.Wave");
	
	/// <summary>
	/// Passed to SetLookAtWeight on every active tick; NonSerialized keeps it out of the Inspector,
	/// so it starts at 0 unless another script sets it.
	/// </summary>
	[NonSerialized]
	public float lookWeight;									// the amount to transition when using head look
	[NonSerialized]
	public Transform enemy;
	
	
	/// <summary>
	/// Set from the base state each tick; the CoverIdle state clears all four, and outside the
	/// grenade and cover idle states they keep their last values.
	/// </summary>
	public bool grenadeSpawnActive;
	public bool grenadePlayActive;
	public bool grenadeThrowActive;
	public bool grenadeCoverActive;
	
	/// <summary>
	/// Captured on the first tick in an ExitCover*End state and written back at a ReturnCover*Begin
	/// state; the Initialized flag pairs the two so each capture is restored once.
	/// </summary>
	private Vector3 exitCoverInitRotation;
	public bool exitCoverInitRotationInitialized;
	/// <summary>
	/// Makes the CoverIdleDone handling run once per visit to that state; it is reset only when the
	/// CoverIdle state is reached.
	/// </summary>
	private bool coverIdleDoneIsActive;
	/// <summary>
	/// Counts visits to CoverIdleDone up to coverIdleMaxCounter, which is rolled as 1 or 2; on
	/// reaching it a random cover pose may be chosen.
	/// </summary>
	private int coverIdleCounter;
	private int coverIdleMaxCounter;
	private bool coverPos1;
	private bool coverPos2;
	private bool coverPosTrans12;
	private bool coverPosTrans21;
	
	public Transform movePosition;
	public Transform coverLookAtPosition;
	public Transform cameraScopePosition;
	public string actionToDo;
	/// <summary>
	/// Set by InitWave and cleared on arrival at movePosition; while true, FixedUpdate walks the
	/// player and hides the HUD.
	/// </summary>
	public bool moving;
	public bool shootingLeft;
	public bool waveComplete;
	public GameObject[] wavesContainers;
	public int currentWave;
	public GameObject currentCollider;
	public bool gameDone;
	public bool gamePaused;
	public bool gameOver;
	/// <summary>
	/// When true, InitWave does nothing, so movePosition and the camera targets must already be
	/// assigned before SetPlayerToWave reads them.
	/// </summary>
	public bool isBot;
	
	/// <summary>
	/// The weapon arrays are indexed by currentWeapon; Start requires bulletsPerWeapon and
	/// maxMagazineHolderPerWeapon to be at least as long as maxBulletsPerMagazine.
	/// </summary>
	public int currentWeapon;
	public int[] weaponsFireRate;
	public float[] timeBetweenFireRate;
	public int[] bulletsPerRate;
	public int[] maxMagazineHolderPerWeapon;
	public int[] magazineHolderPerWeapon;
	public GameObject magazineContainer;
	public int[] maxBulletsPerMagazine;
	public int[] bulletsPerMagazine;
	public GameObject bulletsContainer;
	public int[] bulletsPerWeapon;
	public GameObject[] bulletsDisplay;
	public GameObject[] magazinesDisplay;
	
	public GameObject[] waveBots;
	/// <summary>
	/// Reset to 0 by InitWave; SetBotsOnWaveDisplay turns it into the kill bar's fill.
	/// </summary>
	public int botOnWaveKilled;
	private bool covered;
	public float camPosRotY;
	
	public GameObject healthBar;
	/// <summary>
	/// Only x changes; it holds the health fraction shown by the bar.
	/// </summary>
	private Vector3 healthBarScale;
	public float maxHealth = 100f;
	public float currentHealth;
	public int damagePerBullet = 10;
	public GameObject holyShine;
	public GameObject playerMesh;
	
	/// <summary>
	/// Copied in GetPowerUp; collectPowerUps reads index 0 as rounds for weapon 0 and index 1 as
	/// grenades, so it needs at least two entries.
	/// </summary>
	private int[] weaponPowerUps;
	private int healthPowerUp;
	/// <summary>
	/// Set by GetPowerUp and consumed by the next active FixedUpdate, which calls collectPowerUps
	/// and clears it.
	/// </summary>
	public bool powerUpOnHold;
	public bool gameStarted;
	public GameObject damageEffect;
	public bool waveHasCinematic;
	
	public int totalGrenades = 10;
	public int currentGrenades;
	
	public GameObject bullets;
	public GameObject magazines;
	public GameObject scopeButton;
	public GameObject grenadeButton;
	/// <summary>
	/// True only from the CoverIdle state onward; cleared on every tick spent walking to the next
	/// wave.
	/// </summary>
	public bool canTakeDamege;
	public GameObject weaponMesh;
	public bool canReceiveInput;
	public bool canShoot;
	
	/// <summary>
	/// These three arrays and medals hold one entry per level, indexed by currentLevel-1, and are
	/// saved under the keys Waves, Levels, LevelsFinished and Medals.
	/// </summary>
	private int[] savedWaves;
	private int[] levels;
	private int[] levelsFinished;
	public int currentLevel = 1;
	
	public GameObject afterExplosion;
	public GameObject beforeExplosion;
	public GameObject cinematix;
	
	private int[] medals;
	public GameObject medalsText;
	public GameObject medalsDisplay;
	public GameObject grenadesDisplay;
	public GameObject waveCompleteMessage;
	
	private GameObject winScreen;
	private GameObject lostScreen;
	private GameObject pauseScreen;
	
	public GameObject botsOnWaveDisplay;
	/// <summary>
	/// Taken from the display's own scale in Start, so its y and z stay as authored and only x is
	/// rewritten.
	/// </summary>
	private Vector3 botsBarScale;
	private int nrOfBotsOnWave;
	
	private GameObject adManager;
	public string loadLevelID = "ca-app-pub-0000000000000000/0000000000";
	private int wavesDoneCounter;
	
	/// <summary>
	/// While true, Update ignores Escape and no pause screen can open.
	/// </summary>
	public bool firstRun;
	public bool grenadeButtonShown = true;
	public bool grenadeZoneShown = true;
	public bool zoomButtonShown = true;
	public bool tapToShootShown = true;
	public bool shootButtonShown = true;
	public bool closeZoomButtonShown = true;
	public bool moveZoomShown = true;
	private GameObject grenadeButtonShownObj;
	private GameObject grenadeZoneShownObj;
	private GameObject zoomButtonShownObj;
	private GameObject tapToShootShownObj;
	private GameObject shootButtonShownObj;
	private GameObject closeZoomButtonShownObj;
	private GameObject moveZoomShownObj;
	public GameObject shootButton;
	public GameObject closeScopeButton;
	public GameObject moveScopeButton;
	private float moveZoomTempTime;
	private float moveZoomMaxTime = 20f;
	
	void Start ()
	{
		// Each array defaults to three zeros and is replaced by GetSavedData when a stored array
		// exists; this must run before currentWave is used because GetSavedData may overwrite it.
		savedWaves = new int[3];
		levels = new int[3];
		levelsFinished = new int[3];
		medals = new int[3];
		

		//default
		GetSavedData ();

		anim = GetComponent<Animator>();				// get reference to animator on player to animate parameters
		col = GetComponent<CapsuleCollider>();			// get reference to CapsuleCollider on player to manipulate while rolling and jumping
		// The layer weight is only set when the controller has exactly two layers, matching the
		// layer-2 read in FixedUpdate.
		if(anim.layerCount ==2)
			anim.SetLayerWeight( 1, 1 );					// Set the weights for animation layers, 1 = is on, 0 = is off
		currentHealth = maxHealth;
		
		//basically scale the transform to render the health bar full width. 
		//Scaling should be done only if the health actually increases or decreases.
		//Set bar-shape and set scale of bar in game.
		healthBarScale = new Vector3(1, 1, 1);
		healthBar.transform.localScale = healthBarScale;
		
		holyShine.SetActive(false);
		
		// Captures the bar's authored scale so SetBotsOnWaveDisplay only has to write x.
		botsBarScale = botsOnWaveDisplay.transform.localScale;
		
		currentGrenades = totalGrenades;
		
		// Total capacity per weapon, for example 5 magazines of 30 rounds gives 150.
		for(int i=0;i<maxBulletsPerMagazine.Length;i++)
		{
			bulletsPerWeapon[i] = maxMagazineHolderPerWeapon[i] * maxBulletsPerMagazine[i];
		}
		
		// Fresh arrays start full; the current weapon then gives up one magazine as the loaded
		// one, so 5 held shows 4 spare.
		magazineHolderPerWeapon = new int[maxMagazineHolderPerWeapon.Length];
		bulletsPerMagazine = new int[maxBulletsPerMagazine.Length];
		for(int i=0;i<magazineHolderPerWeapon.Length;i++)
		{
			magazineHolderPerWeapon[i] = maxMagazineHolderPerWeapon[i];
			bulletsPerMagazine[i] = maxBulletsPerMagazine[i];
		}
		magazineHolderPerWeapon[currentWeapon]--;
		magazinesDisplay[currentWeapon].transform.FindChild("TextToShow").gameObject.GetComponent<TextMesh>().text = magazineHolderPerWeapon[currentWeapon] + "";
		
		//activate bots on wave
		for(int i=0;i<waveBots.Length;i++)
		{
			// Null entries are allowed here for waves without a bot group.
			if(waveBots[i] != null)
			{
				waveBots[i].SetActive(false);
			}
		}
		
		// currentWave, possibly restored from saved data, must be a valid index into waveBots.
		if(waveBots[currentWave] != null)
		{
			waveBots[currentWave].SetActive(true);
		}
		
		//INIT CINEMATIX
		
		if(currentLevel == 1)
		{
			// For level 1, a saved wave above 15 starts the scene in its after-explosion layout
			// and destroys the cinematic object; otherwise the before-explosion layout is shown.
			if(currentWave > 15)
			{
				if(cinematix != null)
				{
					Destroy(cinematix);
				}
				if(beforeExplosion != null)
				{
					beforeExplosion.SetActive(false);
				}
				if(afterExplosion != null)
				{
					afterExplosion.SetActive(true);
				}
				
				Debug.Log("SetExplosion");
			}
			else
			{
				if(beforeExplosion != null)
				{
					beforeExplosion.SetActive(true);
				}
				if(afterExplosion != null)
				{
					afterExplosion.SetActive(false);
				}
			}
		}
		
		
		// InitWave must come first because it assigns movePosition, which SetPlayerToWave reads.
		InitWave();
		SetPlayerToWave();
		
		// Assumes currentLevel is 1 to 3, matching the three-entry arrays.
		medalsText.GetComponent<TextMesh>().text = medals[currentLevel-1] + "";
		grenadesDisplay.GetComponent<TextMesh>().text = currentGrenades + "";
		
		SetGunDisplay();
	}
	
	//get saved data and set data about the game and player
	private void GetSavedData()
	{
		// Each key replaces its array only when the stored array is non-empty, so the arrays take
		// the saved length; a saved Waves array also sets currentWave from this level's entry.
		if(PlayerPrefsX.GetIntArray("Waves").Length != 0)
		{
			savedWaves = new int[3];
			savedWaves = PlayerPrefsX.GetIntArray("Waves");
			
			currentWave = savedWaves[currentLevel-1];
		}
		
		if(PlayerPrefsX.GetIntArray("Levels").Length != 0)
		{
			levels = new int[3];
			levels = PlayerPrefsX.GetIntArray("Levels");
		}
		
		if(PlayerPrefsX.GetIntArray("LevelsFinished").Length != 0)
		{
			levelsFinished = new int[3];
			levelsFinished = PlayerPrefsX.GetIntArray("LevelsFinished");
		}
		
		if(PlayerPrefsX.GetIntArray("Medals").Length != 0)
		{
			medals = new int[3];
			medals = PlayerPrefsX.GetIntArray("Medals");
		}
	}
	
	//save level information
	private void SaveData()
	{
		// When gameDone is set, this level is marked finished and the next one is unlocked, but
		// only from level 1; the current wave and all four arrays are always written.
		if(gameDone)
		{
			levelsFinished[currentLevel - 1] = 1;
			
			if(currentLevel < 2)
			{
				levels[currentLevel] = 1;
			}
		}
			
		savedWaves[currentLevel - 1] = currentWave;
		PlayerPrefsX.SetIntArray("Waves", savedWaves);
		PlayerPrefsX.SetIntArray("Levels", levels);
		PlayerPrefsX.SetIntArray("LevelsFinished", levelsFinished);
		PlayerPrefsX.SetIntArray("Medals", medals);
	}
	
	private void SetPlayerToWave()
	{
		// Places the player at a random spot between the move point and 2 units further on x and
		// z, for example (10,0,5) gives x in 10 to 12 and z in 5 to 7; the camera snaps to the
		// point itself.
		Vector3 newPos = new Vector3(0, 0, 0);
			
		newPos.x = UnityEngine.Random.Range(movePosition.position.x, movePosition.position.x+2);
		newPos.y = movePosition.position.y;
		newPos.z = UnityEngine.Random.Range(movePosition.position.z, movePosition.position.z+2);
			
		transform.position = newPos;
		Camera.main.transform.position = movePosition.position;
	}
	
	public void SetBotsOnWaveDisplay()
	{
		// The fill is the killed fraction, for example 3 of 12 bots gives 0.25; the counts are
		// copied to floats first so integer division does not round it to 0, and zero bots or zero
		// kills empties the bar.
		if(botOnWaveKilled > 0 && nrOfBotsOnWave != 0)
		{
			float auxX = botOnWaveKilled;
			float auxY = nrOfBotsOnWave;
			
			botsBarScale.x = auxX/auxY;
			Debug.Log(botsBarScale);
			botsOnWaveDisplay.transform.localScale = botsBarScale;
		}
		else
		{
			botsBarScale.x = 0;
			botsOnWaveDisplay.transform.localScale = botsBarScale;
		}
	}
	
	//Set the player moving positions based on the new wave
	private void InitWave()
	{
		if(!isBot)
		{
			
			// For a player, waveBots[currentWave] must be set here because its child count is read
			// directly.
			nrOfBotsOnWave = waveBots[currentWave].transform.childCount;
			botOnWaveKilled = 0;
			SetBotsOnWaveDisplay();
			
			// Every wave container needs a child named ContainerCollider whose ColliderScript
			// supplies the move, look-at, scope and camera targets.
			currentCollider = wavesContainers[currentWave].transform.FindChild("ContainerCollider").gameObject;
			camPosRotY = currentCollider.GetComponent<ColliderScript>().cameraPosition.transform.eulerAngles.y;
			movePosition = currentCollider.GetComponent<ColliderScript>().playerPosition.transform;
			coverLookAtPosition = currentCollider.GetComponent<ColliderScript>().coverLookAt.transform;
			cameraScopePosition = currentCollider.GetComponent<ColliderScript>().cameraScopePosition.transform;
			shootingLeft = currentCollider.GetComponent<ColliderScript>().shootingLeft;
			
			//Move the camera to the wave position
			//Assign values for the camera
			Camera.main.GetComponent<ThirdPersonCamera>().newPos = currentCollider.GetComponent<ColliderScript>().cameraPosition.transform;
			Camera.main.GetComponent<ThirdPersonCamera>().cameraLookAt = currentCollider.GetComponent<ColliderScript>().cameraLookAt.transform;
			// The camera stays fixed until the player reaches the CoverIdle state, where
			// FixedUpdate clears fixedCam.
			Camera.main.GetComponent<ThirdPersonCamera>().fixedCam = true;
			
			Camera.main.GetComponent<ThirdPersonCamera>().cameraScopePosition = cameraScopePosition.position;
			
			// Closes the scope view and zoom when a new wave begins.
			if(Camera.main.GetComponent<ThirdPersonCamera>().useScope)
			{
				Camera.main.GetComponent<ThirdPersonCamera>().gunScope.SetActive(false);
				Camera.main.GetComponent<ThirdPersonCamera>().cameraZoom = false;
			}
			
			// Stops a rotation captured in the previous wave from being restored in this one.
			exitCoverInitRotationInitialized = false;
			
			// Starts the walk that FixedUpdate performs until the player is within 0.5 units of
			// movePosition.
			moving = true;
		}
	}
	
	/// <summary>
	/// Adds to this level's medal total, updates the text and starts the medal animation if it is
	/// not already playing.
	/// </summary>
	public void GetMedals(int value)
	{
		medals[currentLevel-1] += value;
		medalsText.GetComponent<TextMesh>().text = medals[currentLevel-1] + "";
		
		if(!medalsDisplay.GetComponent<MedalsScript>().startAnimation)
		{
			medalsDisplay.GetComponent<MedalsScript>().startAnimation = true;
		}
	}
	
	public void ChangeWeapon(int currWeapon)
	{
		currentWeapon = currWeapon;
	}
	
	//Set gun display for each weapon
	public void SetGunDisplay()
	{
		
		// Turns the ammo HUD back on, since it is hidden while walking and during cinematics, then
		// refreshes the current weapon's BulletsHolder.
		bullets.SetActive(true);
		magazines.SetActive(true);
		
		bulletsDisplay[currentWeapon].GetComponent<BulletsHolder>().SetBullets();
	}
	
	//Collect powerup values
	public void collectPowerUps()
	{
		// Only weapon 0 is topped up. Example: 2 of 5 magazines, 25 of 30 rounds, 85 of 150 total,
		// and a 70-round power-up: 70/30 adds 2 magazines (4 is not above 5), 70%30 gives 35
		// rounds, capped to 30, and 155 total is capped to 150 with the magazine filled. If the
		// added magazines would pass the maximum, the magazine count stays unchanged instead of
		// being capped.
		if(magazineHolderPerWeapon[0] + (weaponPowerUps[0]/maxBulletsPerMagazine[0]) <= maxMagazineHolderPerWeapon[0])
		{
			magazineHolderPerWeapon[0] += weaponPowerUps[0]/maxBulletsPerMagazine[0];
		}
		
		if(bulletsPerMagazine[0] + (weaponPowerUps[0]%maxBulletsPerMagazine[0]) <= maxBulletsPerMagazine[0])
		{
			bulletsPerMagazine[0] += weaponPowerUps[0]%maxBulletsPerMagazine[0];
		}
		else
		{
			bulletsPerMagazine[0] = maxBulletsPerMagazine[0];
		}
		
		if(bulletsPerWeapon[0] + weaponPowerUps[0] <= (maxBulletsPerMagazine[0]*maxMagazineHolderPerWeapon[0]) )
		{
			bulletsPerWeapon[0] += weaponPowerUps[0];
		}
		else
		{
			bulletsPerWeapon[0] = (maxBulletsPerMagazine[0]*maxMagazineHolderPerWeapon[0]);
			bulletsPerMagazine[0] = maxBulletsPerMagazine[0];
		}
		
		// Grenades are capped at totalGrenades; an exact match takes the else branch and gives the
		// same result.
		if(currentGrenades + weaponPowerUps[1] < totalGrenades)
		{
			currentGrenades += weaponPowerUps[1];
		}
		else
		{
			currentGrenades = totalGrenades;
		}
		
		SetGrenadesDisplay();
		
		powerUpOnHold = false;
	}
	
	//Set grenade count display
	public void SetGrenadesDisplay()
	{
		grenadesDisplay.GetComponent<TextMesh>().text = currentGrenades + "";
	}
	
	//Function to collect powerups
	public void GetPowerUp(int healthValue, int[] weaponsValue)
	{
		
		// Health is applied at once and capped at maxHealth; the weapon values are copied and
		// applied on the next active FixedUpdate.
		if(currentHealth + healthValue <= maxHealth)
		{
			currentHealth += healthValue;
		}
		else 
		{
			currentHealth = maxHealth;
		}

		weaponPowerUps = new int[weaponsValue.Length];
		for(int i=0;i<weaponsValue.Length;i++)
		{
			weaponPowerUps[i] = weaponsValue[i];
		}
		
		
		powerUpOnHold = true;
	}
	
	//Get next wave to reach, move player there and activate wave complete text
	private void GetNextWave()
	{
		// Works in two steps across ticks. While the base state is a cover or grenade idle state,
		// it only sets ShootLeft or ShootRight, following the wave's side, to leave cover, and
		// waveComplete stays true. On a later tick in another state it advances the wave. Only on
		// the last container does it end the game.
		if(currentWave < wavesContainers.Length-1)
		{
			
			if(currentBaseState.nameHash == coverIdleState || currentBaseState.nameHash == coverIdleDone ||
			   currentBaseState.nameHash == grenadeSpawnState || currentBaseState.nameHash == grenadePlayState ||
				currentBaseState.nameHash == grenadeThrowState || currentBaseState.nameHash == grenadeCoverState
				|| currentBaseState.nameHash == coverIdlePos1 || currentBaseState.nameHash == coverIdlePos2) //exit idle
			{
				Debug.Log("ExitCoverToNextWave");
				if(shootingLeft)
				{
					anim.SetBool("ShootLeft", true);
				}
				else
				{
					    anim.SetBool("ShootRight", true);
				}
				anim.SetBool("CoverPosTrans12", false);
				anim.SetBool("CoverPosTrans21", false);
			}
			else
			{
				//activate wave complete message
				waveCompleteMessage.SetActive(true);
				waveCompleteMessage.GetComponent<WaveCompleteMessage>().animate = true;
				
				if(waveBots[currentWave] != null)
				{
					//deactivate bots on finished wave
					waveBots[currentWave].SetActive(false);
				}
				currentWave++;
				// waveBots must have an entry for currentWave+1, so it must be at least as long as
				// wavesContainers.
				if(waveBots[currentWave] != null)
				{
					//activate bots on wave
					waveBots[currentWave].SetActive(true);
				}
				waveComplete = false;
				anim.SetBool("ExitCover", true);
				InitWave();
				// Saves the new wave index, so a restarted level begins at the wave just reached.
				SaveData();
			}
			
		}
		else //win
		{
			// Reached when currentWave is the last container index; gameDone moves FixedUpdate to
			// its win branch on the next tick.
			waveComplete = false;
			gameDone = true;
			anim.SetFloat("Speed", 0);
		}
	}
	
	//Distance between 2 points
	private float GetDistance(Vector3 point1, Vector3 point2)
	{
		return Vector3.Distance(point1,point2);
	}
	
	/// <summary>
	/// Called on every active tick, for example 40 of 100 health gives an x scale of 0.4; at zero
	/// or below it sets gameOver, so the next FixedUpdate shows the lost screen.
	/// </summary>
	private void SetHealthBar()
	{
		if(currentHealth > 0)
		{
			healthBarScale.x = currentHealth/maxHealth;
			healthBar.transform.localScale = healthBarScale;
		}
		else
		{
			healthBarScale.x = 0;
			healthBar.transform.localScale = healthBarScale;
			gameOver = true;
			KillPlayer();
		}
	}
	
	/// <summary>
	/// Stops both shoot bools and the CanShoot parameter, shows holyShine at the player's position
	/// and hides the player mesh.
	/// </summary>
	public void KillPlayer()
	{
		anim.SetBool("ShootLeft", false);
		anim.SetBool("ShootRight", false);
		anim.SetFloat("CanShoot", 0);
		holyShine.SetActive(true);
		holyShine.transform.position = transform.position;
		holyShine.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		playerMesh.SetActive(false);
	}
	
	void Update()
	{
		// Escape toggles pause only after firstRun is cleared and while the game has not ended.
		// Opening sets timeScale to 0, which also stops FixedUpdate, and resets the field of view
		// to 60. Closing only happens when the pause screen has no soundSettings open, and it
		// restores 30 if the camera was zoomed.
		if(!firstRun)
		{
			if(!gameDone && !gameOver && Input.GetKeyDown(KeyCode.Escape))
			{
				Debug.Log("GotInputBack");
				if(pauseScreen == null)
				{
					// The pause screen is parented to the camera one unit ahead with no rotation,
					// so it stays in view.
					pauseScreen = Instantiate(Resources.Load("Interfaces/PauseScreen")) as GameObject;
					pauseScreen.transform.parent = Camera.main.transform;
					pauseScreen.transform.localPosition = new Vector3(0,0,1);
					pauseScreen.transform.localEulerAngles = new Vector3(0,0,0);
					Time.timeScale = 0;
					gamePaused = true;
					Camera.main.fieldOfView = 60;
					HideInterface(false);
				}
				else
				{
					if(pauseScreen.GetComponent<PauseScreenScript>().soundSettings == null)
					{
						Destroy(pauseScreen.gameObject);
						HideInterface(true);
						if(Camera.main.GetComponent<ThirdPersonCamera>().cameraZoom)
							Camera.main.fieldOfView = 30;
						Time.timeScale = 1;
						gamePaused = false;
					}
				}
			}
		}
		
	}
	
	public void HideInterface(bool state)
	{
		// The argument goes straight to SetActive, so true shows these three camera children and
		// false hides them; each must exist under those names.
		Camera.main.transform.FindChild("Interface").gameObject.SetActive(state);
		Camera.main.transform.FindChild("GunScope").gameObject.SetActive(state);
		Camera.main.transform.FindChild("WaveCompleteMessage").gameObject.SetActive(state);
	}

	// called before performing any physics calculations
	void FixedUpdate ()
	{
		// The order matters: power-ups and the health bar come first, because SetHealthBar can set
		// gameOver. The base state is then read before waveComplete and all state checks use it.
		if(!gameDone && !gameOver && !gamePaused)
		{
			if(powerUpOnHold)
			{
				collectPowerUps();
			}				
			SetHealthBar();	
			anim.speed = animSpeed;								
			anim.SetLookAtWeight(lookWeight);					// set the Look At Weight - amount to use look at IK vs using the head's animation
			currentBaseState = anim.GetCurrentAnimatorStateInfo(0);	// set our currentState variable to the current state of the Base Layer (0) of animation
			
			if(waveComplete)
			{
				GetNextWave();
			}
			
			// While the camera plays a cinematic, the ammo, scope and grenade HUD stay hidden.
			if(Camera.main.GetComponent<ThirdPersonCamera>().hasCinematic)
			{
				bullets.SetActive(false);
				magazines.SetActive(false);
				scopeButton.SetActive(false);
				grenadeButton.SetActive(false);
			}
			
			if(moving)
			{
				// Faces the target each tick and sets Speed to 1 so the animator walks; damage is
				// off and the HUD is hidden until arrival.
				transform.LookAt(movePosition);
				anim.SetFloat("Speed",1);
				covered = false;
				canTakeDamege = false;
				
				bullets.SetActive(false);
				magazines.SetActive(false);
				scopeButton.SetActive(false);
				grenadeButton.SetActive(false);
				
				// On arrival, within 0.5 units, the player turns toward the cover look-at point,
				// triggers CoverEnter and restores the HUD; gameStarted is set on the first
				// arrival only.
				if(GetDistance(transform.position, movePosition.position) < 0.5f)
				{
					if(!gameStarted)
					{
						gameStarted = true;
					}
					moving = false;
					covered = true;
					anim.SetBool("ShootLeft", false);
					anim.SetBool("ShootRight", false);
					transform.LookAt(coverLookAtPosition.position);
					anim.SetBool("CoverEnter", true);
					SetGunDisplay();
				}
			}
			
			// Input is blocked while walking and while entering cover.
			if(currentBaseState.nameHash == locoState || currentBaseState.nameHash == coverEnterState)
			{
				canReceiveInput = false;
			}
			else
			{
				canReceiveInput = true;
			}
			
			
			
			// if we're using an Animator Layer, set the currentLayerState with the active layers current state, for this example this is layer 2 [1]
			if(anim.layerCount == 2)
				layer2CurrentState = anim.GetCurrentAnimatorStateInfo (1);
			
			// if we are currently in the Locomotion state, then allow Jump input (Space) to set the Jump bool parameter in the Animator to true
			if (currentBaseState.nameHash == locoState )
			{ 
				if( Input.GetKeyDown(KeyCode.Space) ) 
				{
					anim.SetBool("Jump", true);								// set the Jump parameter in the Animator
				}
			}
			
			// if we are in the jumping state
			else if (currentBaseState.nameHash == jumpState)
			{
				// After the transition into the jump ends, the collider height follows the
				// ColliderHeight curve when useCurves is set, and the Jump bool is cleared so the
				// jump does not repeat.
				if(!anim.IsInTransition(0))
				{
					if(useCurves)
					{
						col.height = anim.GetFloat ("ColliderHeight");
					}
					anim.SetBool("Jump", false);			// reset the Jump parameter in the Animator
				}
				
				// Raycast down from the centre, just above the capsule colldier-- the point of this ray is to stop jumping at the very edge of a ledge with wide colliders.
				Ray ray = new Ray(transform.position + Vector3.up, -Vector3.up );	
	            RaycastHit hitInfo = new RaycastHit();
				
				// if the ray hits something
	            if (Physics.Raycast(ray, out hitInfo)) {
					// ...and the distance between our feet and what we hit is greater than x
					if(hitInfo.distance > 1.75f) {
						// use a match target to get the character's feet to hit the target below but with a timing window, for more see http://docs.unity3d.com/Documentation/ScriptReference/Animator.MatchTarget.html
						anim.MatchTarget(hitInfo.point, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(0, 1, 0), 0f), 0.35f, 0.50f);
					}
				}
			}
			
			// if we are in the jump dropping state
			else if (currentBaseState.nameHash == jumpDownState )
			{
			}
				
			// if we are in the falling state
			else if (currentBaseState.nameHash == fallState) 
			{
				col.height = anim.GetFloat ("ColliderHeight");
			}
				
			else if (currentBaseState.nameHash == rollState) 
			{
				if(!anim.IsInTransition(0))
				{
					if(useCurves)
						col.height = anim.GetFloat ("ColliderHeight");
				}
			}
			
			// if we are in the idle state
			else if (currentBaseState.nameHash == idleState )
			{
				anim.SetBool("ShootLeft", false);
				anim.SetBool("ShootRight", false);
			}	
			
			
			// Clears Wave once layer 2 is in its wave state, so the gesture plays once.
			if(layer2CurrentState.nameHash == waveState)
			{
				anim.SetBool("Wave", false);
			}
			
			if(currentBaseState.nameHash == grenadeSpawnState)
			{
				grenadeSpawnActive = true;
				grenadePlayActive = false;
				grenadeThrowActive = false;
				grenadeCoverActive = false;
			}
			else if(currentBaseState.nameHash == grenadePlayState)
			{
				grenadePlayActive = true;
				grenadeSpawnActive = false;
				grenadeThrowActive = false;
				grenadeCoverActive = false;
			}
			else if(currentBaseState.nameHash == grenadeThrowState)
			{
				grenadeThrowActive = true;
				// GrenadeApplyForce is called on every tick spent in the throw state; the
				// GrenadeCover state below clears grenadeForceApplied and the Grenade bool for the
				// next throw.
				GetComponent<ShootScript>().GrenadeApplyForce();
				grenadeSpawnActive = false;
				grenadePlayActive = false;
				grenadeCoverActive = false;
			}
			else if(currentBaseState.nameHash == grenadeCoverState)
			{
				grenadeCoverActive = true;
				anim.SetBool("Grenade", false);
				GetComponent<ShootScript>().grenadeForceApplied = false;
				grenadeSpawnActive = false;
				grenadePlayActive = false;
				grenadeThrowActive = false;
			}
			
			// Reaching cover idle allows damage, clears the grenade flags, re-arms the
			// CoverIdleDone handling and releases the fixed camera.
			if(currentBaseState.nameHash == coverIdleState)
			{
				canTakeDamege = true;
				grenadeSpawnActive = false;
				grenadePlayActive = false;
				grenadeThrowActive = false;
				grenadeCoverActive = false;
				coverIdleDoneIsActive = false;
				anim.SetBool("CoverEnter",false);
				Camera.main.GetComponent<ThirdPersonCamera>().fixedCam = false;
			}
			
			// Runs once per visit. The target is 1 or 2 visits, because the integer Random.Range
			// excludes 3. When it is reached, a roll of 0 to 5 picks a pose: 0 to 2 sets
			// CoverPos1, 5 sets CoverPos2, each with a half chance of its transition bool, and 3
			// or 4 does nothing. No pose is chosen while waveComplete is set.
			if(currentBaseState.nameHash == coverIdleDone && !coverIdleDoneIsActive)
			{
				
				coverIdleDoneIsActive = true;
				
				//Random range for idle animations
				if(coverIdleMaxCounter == 0)
				{
					coverIdleMaxCounter = UnityEngine.Random.Range(1,3);
				}
				
				
				
				//Counter for cover idle movements, so people wont complain someone moves even if it is a bot
				if(coverIdleCounter < coverIdleMaxCounter)
				{
					coverIdleCounter++;
				}
				
				if(coverIdleCounter == coverIdleMaxCounter)
				{
					coverIdleMaxCounter = 0;
					coverIdleCounter = 0;
					int randCoverIdle = UnityEngine.Random.Range(0, 6);
					int randCoverIdleSwitch = 0;
					
					if(!waveComplete)
					{
						if(randCoverIdle <= 2)
						{
							anim.SetBool("CoverPos1",true);
							randCoverIdleSwitch = UnityEngine.Random.Range(0, 2);
							if(randCoverIdleSwitch == 1)
							{
								anim.SetBool("CoverPosTrans12",true);
							}
						}
						else if(randCoverIdle == 5)
						{
							anim.SetBool("CoverPos2",true);
							randCoverIdleSwitch = UnityEngine.Random.Range(0, 2);
							if(randCoverIdleSwitch == 1)
							{
								anim.SetBool("CoverPosTrans21",true);
							}
						}
					}
				}
			}
			
			// Once a pose is reached, both pose bools are cleared so it does not retrigger;
			// CoverPosTrans21 is cleared here and CoverPosTrans12 stays set until Pos2 or
			// GetNextWave clears it.
			if(currentBaseState.nameHash == coverIdlePos1)
			{
				anim.SetBool("CoverPos1",false);
				anim.SetBool("CoverPos2",false);
				anim.SetBool("CoverPosTrans21",false);
			}
			
			if(currentBaseState.nameHash == coverIdlePos2)
			{
				anim.SetBool("CoverPos1",false);
				anim.SetBool("CoverPos2",false);
				anim.SetBool("CoverPosTrans12",false);
			}
			
			// The rotation is stored only once per exit, on the first tick in either end state.
			if(currentBaseState.nameHash == exitCoverLeftEndState || currentBaseState.nameHash == exitCoverRightEndState)
			{
				if(!exitCoverInitRotationInitialized)
				{
					exitCoverInitRotation = transform.eulerAngles;
					exitCoverInitRotationInitialized = true;
				}
			}
			
			if(currentBaseState.nameHash == returnCoverLeftBeginState || currentBaseState.nameHash == returnCoverRightBeginState)
			{
				// Restores the stored rotation on returning to cover and clears the flag, so the
				// next exit captures a new one.
				if(exitCoverInitRotationInitialized)
				{
					transform.eulerAngles = exitCoverInitRotation;
					exitCoverInitRotationInitialized = false;
				}
			}
			
			// Back in idle after leaving cover, ExitCover is cleared.
			if(currentBaseState.nameHash == idleState)
			{
				anim.SetBool("ExitCover", false);
				canShoot = false;
			}
			
			if(currentBaseState.nameHash == rollState0)
			{
				anim.SetBool("Roll", false);
			}
			
			// canShoot is true only in the two cover-shoot states; this overrides the value set in
			// the idle check above.
			if(currentBaseState.nameHash == coverShootRightState || currentBaseState.nameHash == coverShootLeftState)
			{
				canShoot = true;
			}
			else
			{
				canShoot = false;
			}
		
			
		}
		else
		{
			// This branch also runs while paused, but then does nothing; the lost screen is
			// created once and kept in lostScreen.
			if(gameOver)
			{
				if(lostScreen == null)
				{
					lostScreen = Instantiate(Resources.Load("Interfaces/LostScreen")) as GameObject;
					lostScreen.transform.parent = Camera.main.transform;
					lostScreen.transform.localPosition = new Vector3(0,0,1);
					
					lostScreen.transform.localEulerAngles = new Vector3(0,0,0);
					HideInterface(false);
				}
			}
			
			if(gameDone)
			{
				// The null check makes the events, unlock and save below run once, while this
				// branch runs every FixedUpdate after the game ends.
				if(winScreen == null)
				{
					//Game details google analytics
					string ev = "Level:Level" + currentLevel;
					GA.API.Design.NewEvent(ev);
					
					ev = "AverageFPS:" + Camera.main.GetComponent<HUDFPS>().averageFPS;
					GA.API.Design.NewEvent(ev);
					
					winScreen = Instantiate(Resources.Load("Interfaces/WinScreen")) as GameObject;
					winScreen.transform.parent = Camera.main.transform;
					winScreen.transform.localPosition = new Vector3(0,0,1);
					winScreen.transform.localEulerAngles = new Vector3(0,0,0);
					HideInterface(false);
					
					// Marks this level finished and unlocks the next one for levels 1 and 2.
					levelsFinished[currentLevel-1] = 1;
					
					if(currentLevel != 3)
					{
						levels[currentLevel] = 1;
					}
					
					// Replaces the saved wave with a fixed index per level; for level 1 the value
					// 19 is above 15, so Start later picks the after-explosion layout.
					switch (currentLevel)
					{
						case 1:
							currentWave = 19;
							break;
						case 2:
							currentWave = 12;
							break;
						case 3:
							currentWave = 12;
							break;
					}
					
					// Because gameDone is set, SaveData marks the level finished again and writes
					// all four arrays.
					SaveData();
				}
			}
			
		}
	}
}
