using System;
using UnityEngine;
 
/// <summary>
/// Unity adds these components when the script is attached; Start reads the Animator and collider
/// without null checks.
/// </summary>
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))] 
 
public class BotControlScript : MonoBehaviour {
 
    public float animSpeed = 1.5f;            
    public float lookSmoother = 3f;            
    public bool isKneeShoot; //bot shoot standing, or should lean

	[NonSerialized]
	public float lookWeight;    

 
    public bool useCurves = false;              
    public Animator anim;                      
    private AnimatorStateInfo currentBaseState;       
    private AnimatorStateInfo layer2CurrentState; 
	
    private CapsuleCollider col;                   
 
    /// <summary>
    /// Hashes are compared with the base layer state's nameHash each FixedUpdate, so the "Base
    /// Layer.X" paths must match the Animator Controller names exactly.
    /// </summary>
    static int idleState = Animator.StringToHash("Base Layer.Idle");
    static int locoState = Animator.StringToHash("Base Layer.Locomotion");
    static int jumpState = Animator.StringToHash("Base Layer.Jump");
    static int shootState = Animator.StringToHash("Base Layer.Shoot");
    static int endShootState = Animator.StringToHash("Base Layer.EndShoot");
    static int dropToKneeState = Animator.StringToHash("Base Layer.DropToKnee");
    static int kneeShootState = Animator.StringToHash("Base Layer.KneeShoot");    
    static int returnFromKneeState = Animator.StringToHash("Base Layer.ReturnFromKnee");    


    /// <summary>
    /// Its sign is flipped at random for each burst, so the serialized value's sign changes at
    /// runtime; only its magnitude matters.
    /// </summary>
    public float shootRangeError = 0.5f;

    public bool botIsPatrol; //bot will patrol around 

    public bool botIsStatic; //bot wont walk, will cover and shoot at player

    public bool moving = false;


    /// <summary>
    /// Written to the Animator "Speed" parameter while patrolling; running to cover uses 0.8 and
    /// leaving cover uses 0.35.
    /// </summary>
    public float walkSpeed = 0.101f;

    //patrol
    bool seenPlayer = false;
    bool goToCover = false;
    bool gameOver = false;
    bool gameDone = false;
    bool gamePaused = false;

    GameObject player;
    float distanceToPlayer;
    public float rangePlayerDistance; //if player come in this range, bot will attack it     

    int currentWayPoint; //cater what point we use at a time
    public Transform[] wayPoints; //points that need to go
    /// <summary>
    /// Indexed with currentWayPoint, so it needs at least as many entries as wayPoints.
    /// </summary>
    public float[] timeToStayAtPoint; //for how long it will stay at that point
    float timeToStayAtPointTemp;
    /// <summary>
    /// Starts true, so the bot first waits timeToStayAtPoint[0] before walking to waypoint 0.
    /// </summary>
    bool botIsOnWayPoint = true; //once the bot reaches the point, we change it, or rest at him
                            //or the other way -> after resting with a time, we change time 
                            //to false and get another waypoint
    public Transform coverPoint;
    bool botIsCovered = false;

    bool exitCoverAndShoot = false;
    public Transform exitCoverPoint;
    public bool coverTurnLeft; //bot will rotate to left when turning during the run 

    public float timeToStayOnCoverIfPlayerIdle;
    public float timeToStayCoveredTillShoot;
    float timeToStayCoveredTillShootTemp;
    public float timeToStayOnShoot;
    float timeToStayOnShootTemp;
    public float timeToStayAfterShoot;
    float timeToStayAfterShootTemp;



    //shoot
    public GameObject spawnPoint;
    public float projectileSpeed;
    public int currentWeapon;
    /// <summary>
    /// These per-weapon arrays are all indexed by currentWeapon and must each have an entry for it.
    /// </summary>
    public float[] weaponsFireRate; //every weapon has its rate
    public float[] timeBetweenFireRate; //Between two bullets spawns
    float timeBetweenFireRateTemp;
    public int[] bulletsPerRate; //defines how many bullets spawns at a time
    public int[] damagePerBullet; //how much damage it does per bullet
    public float timeBetweenSpawnBullet; //a time between spawned bullets
    float timeBetweenSpawnBulletTimer; //a timer for that time(always 0 at start)
    
    float timeBetweenFireRateTimer;

    /// <summary>
    /// Zero means no bullet of the current burst has fired yet; that both starts the shoot
    /// animation and picks a new aim point.
    /// </summary>
    int currentBullet;  //shows which is the current bullet  
   public  bool reloadingWeapon;
    bool bulletSpawn;

    Vector3 shootAt;
    GameObject shootSound;
 
    void Start ()
    {
        anim = GetComponent<Animator>();          
 
        col = GetComponent<CapsuleCollider>();    

        player = GameObject.Find("Player").gameObject;

        // Layer 1 is only given full weight when the controller has exactly two layers.
        if(anim.layerCount == 2)      
                anim.SetLayerWeight(1, 1); 

    }

	//method for reading the game state from the player
	void GetGameState()
	{
		gameDone = player.GetComponent<PlayerControlScript>().gameDone;
		gameOver = player.GetComponent<PlayerControlScript>().gameOver;
        gamePaused = player.GetComponent<PlayerControlScript>().gamePaused;
	}

    //get distance between point1 and point2
    float GetDistance(Vector3 point1, Vector3 point2)
    {
        return Vector3.Distance(point1, point2);
    }

    //method for check if the bot has seen the player
    void CheckIfSeenPlayer()
    {
        //get distance to player and set bool value of it
        distanceToPlayer = GetDistance(transform.position, player.transform.position);

        // Strictly less than: a player exactly at rangePlayerDistance counts as unseen.
        if(distanceToPlayer < rangePlayerDistance)
        {
            seenPlayer = true;
        }
        else
        {
            seenPlayer = false;
        }
    }

    //method for add sound when shoot
    void AddShootSound()
    {
        shootSound = Instantiate(Resources.Load("Sounds/botShoot")) as GameObject;
        shootSound.transform.position = transform.position;
        shootSound.GetComponent<InGameSounds>().PlaySound();
    }

    //move with bot throught waypoints 
    void MoveBotToWayPoint()
    {
        if(!botIsOnWayPoint)
        {
            // Waypoints count as reached within 1.5 units; below that the bot stops and the index
            // advances, wrapping to 0 after the last one.
            if(GetDistance(transform.position, wayPoints[currentWayPoint].position) > 1.5f)
            {
                Walk();
                transform.LookAt(wayPoints[currentWayPoint].position);
            }
            else
            {
                botIsOnWayPoint = true;
                ++currentWayPoint;
                if(currentWayPoint == wayPoints.Length)
                {
                    currentWayPoint = 0;
                }

                StayIdle();
            }
        }
        else //start count before we leave the bot on his point
        {
            // The pause ends on the frame that would pass the time limit, so it can run up to one
            // frame short.
            if (timeToStayAtPointTemp + Time.deltaTime > timeToStayAtPoint[currentWayPoint])
            {
                timeToStayAtPointTemp = 0;
                botIsOnWayPoint = false;
            }
            else
            {
                timeToStayAtPointTemp += Time.deltaTime;
            }
        }
    }

    //make bot to walk
    void Walk()
    {
        anim.SetFloat("Speed", walkSpeed);

        Vector3 localTarget = transform.InverseTransformPoint(wayPoints[currentWayPoint].position);
        // Dividing by 18 maps plus or minus 18 degrees to plus or minus 1, e.g. a target 9 degrees
        // right gives 0.5; wider angles are clamped to 1 or -1.
        float angle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg / 18;

        if (angle > 1)
            angle = 1;
        else if (angle < -1)
            angle = -1;

        anim.SetFloat("Direction", angle);
    }

    //make bot to stay idle
    void StayIdle()
    {
        anim.SetFloat("Speed", 0);
    }
    
	//make bot to run to cover
    void RunToCover()
    {
        if(botIsStatic) //then we must shoot at player
        {
            StaticShoot();
        }
        else
        {
            

            if (currentBaseState.nameHash == endShootState)
            {
                transform.LookAt(coverPoint.position);
            }

            // Turns toward cover every frame whatever the state, so the endShootState check above
            // adds nothing.
            transform.LookAt(coverPoint.position);

            if (GetDistance(transform.position, coverPoint.position) > 1)
            {
                anim.SetFloat("Speed", 0.8f);

                Vector3 localTarget = transform.InverseTransformPoint(coverPoint.position);
                float angle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg / 18;

                if (angle > 1)
                    angle = 1;
                else if (angle < -1)
                    angle = -1;

                anim.SetFloat("Direction", angle);
            }
            else
            {
                // Once at cover the bot faces its exit point and restarts the wait before
                // shooting.
                if (!exitCoverAndShoot)
                {
                    anim.SetFloat("Speed", 0);
                    anim.SetFloat("Direction", 0);

                    transform.LookAt(exitCoverPoint.position);

                    botIsCovered = true;
                    timeToStayCoveredTillShootTemp = 0;
                }
            }
        }

    }

    //exit cover and shoot
    void ExitCoverAndShoot()
    {
        if (GetDistance(transform.position, exitCoverPoint.position) > 1)
        {
            anim.SetFloat("Speed", 0.35f);

            Vector3 localTarget = transform.InverseTransformPoint(exitCoverPoint.position);
            float angle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg / 18;

            if (angle > 1)
                angle = 1;
            else if (angle < -1)
                angle = -1;

            anim.SetFloat("Direction", angle);
        }
        else
        {
            anim.SetFloat("Speed", 0);
            anim.SetFloat("Direction", 0);
            transform.LookAt(player.transform.position);

            StaticShoot();
        }

            
    }

    //make bot to shoot
    void StaticShoot()
    {
        //first go to kneeshoot animation
        if(isKneeShoot)
        {
            if (currentBullet == 0)
            {
                anim.SetBool("BotShootKnee", true);
            }
            else //wait till animation end
            {
                // Runs only after a burst has begun; when the delay passes, botIsCovered goes
                // false, so the next frame sends the bot back to cover.
                if (timeBetweenFireRateTemp + Time.deltaTime < timeBetweenFireRate[currentWeapon])
                {
                    timeBetweenFireRateTemp += Time.deltaTime;
                }
                else
                {
                    anim.SetBool("BotShootKnee", false);
                    timeBetweenFireRateTemp = 0;
                    botIsCovered = false;
                    currentBullet = 0;
                }
            }
        }
        else    //normal shoot animation
        {
            if (currentBullet == 0)
            {
                anim.SetBool("BotShoot", true);
            }
            else
            {
                if (timeBetweenFireRateTemp + Time.deltaTime < timeBetweenFireRate[currentWeapon])
                {
                    timeBetweenFireRateTemp += Time.deltaTime;
                }
                else
                {
                    anim.SetBool("BotShoot", false);
                    timeBetweenFireRateTemp = 0;
                    botIsCovered = false;
                    currentBullet = 0;
                }
            }
        }

        //spawn bullets
        if (currentBaseState.nameHash == shootState || currentBaseState.nameHash == kneeShootState)
       { 
            if(currentBullet == 0) //give new point to shoot 
            {
                // Needs a child named "PlayerMiddle" on the player.
                shootAt = player.transform.FindChild("PlayerMiddle").gameObject.transform.position;

                float randomPlusMinus = UnityEngine.Random.Range(0f, 1f);

                if(randomPlusMinus < 0.5) //turn shootRangeError negative
                {
                    shootRangeError = -Mathf.Abs(shootRangeError);
                }
                else if(shootRangeError < 0)
                {
                    shootRangeError = -shootRangeError;
                }

                // With a negative error the range runs downward, so each axis is offset by up to
                // |shootRangeError| in one shared direction.
                shootAt.x = UnityEngine.Random.Range(shootAt.x, shootAt.x + shootRangeError);
                shootAt.y = UnityEngine.Random.Range(shootAt.y, shootAt.y + shootRangeError);
                shootAt.z = UnityEngine.Random.Range(shootAt.z, shootAt.z + shootRangeError);
            }

            if (currentBullet < bulletsPerRate[currentWeapon])
            {
                timeBetweenSpawnBulletTimer += Time.deltaTime;

                // Fire rate is in shots per second, e.g. 4 gives one bullet every 0.25 s; a rate
                // of 0 gives an infinite interval and never fires.
                if (timeBetweenSpawnBulletTimer > 1 / weaponsFireRate[currentWeapon])
                {
                    //create bullets
                    GameObject bullet = Instantiate(Resources.Load("Weapons/Bullet1")) as GameObject;

                    spawnPoint = transform.FindChild("SpawnBulletPoint").gameObject;
                    bullet.transform.position = spawnPoint.transform.position;
                    bullet.transform.rotation = spawnPoint.transform.rotation;
                    bullet.GetComponent<BulletScript>().spawnByEnemy = true;
                    // When the player cannot take damage the bullet still spawns but carries 0
                    // damage.
                    if(!player.GetComponent<PlayerControlScript>().canTakeDamege)
                    {
                        bullet.GetComponent<BulletScript>().damagePerBullet = 0;
                    }
                    else
                    {
                        bullet.GetComponent<BulletScript>().damagePerBullet = damagePerBullet[currentWeapon];
                    }
                    bullet.transform.LookAt(shootAt);
                    transform.LookAt(shootAt);
                    // Force uses the default ForceMode, so the launch speed also depends on the
                    // bullet prefab's mass.
                    bullet.GetComponent<Rigidbody>().AddForce(bullet.transform.forward * projectileSpeed);
                   
                    ++currentBullet;
                    timeBetweenSpawnBulletTimer = 0;

                    AddShootSound();
                }
            }
            else
            {
                //end animation
                anim.SetBool("BotShootKnee", false);
                // Both shoot flags are cleared, whichever was set.
                anim.SetBool("BotShoot", false);

                timeBetweenFireRateTemp = 0;
                botIsCovered = false;
                currentBullet = 0;
            }
        }
        
    }

    void FixedUpdate ()
    {       
        anim.speed = animSpeed; 
        anim.SetLookAtWeight(lookWeight);
        // Read before any state checks this frame; StaticShoot spawns bullets only while layer 0
        // is in Shoot or KneeShoot.
        currentBaseState = anim.GetCurrentAnimatorStateInfo(0); 

        if(anim.layerCount == 2) 
        layer2CurrentState = anim.GetCurrentAnimatorStateInfo(1); 


        GetGameState();

        // All behaviour stops while the player's game is done, over or paused; the animator still
        // runs.
        if(!gameDone && !gameOver && !gamePaused)
        {
            //first get is he seen player
            CheckIfSeenPlayer();
            //start move to covers if he sees the player
            if (seenPlayer)
            {
                //get cover first
                if (!botIsCovered)
                {
                    RunToCover();
                }
                //start count till shoot
                else if (timeToStayCoveredTillShootTemp + Time.deltaTime < timeToStayCoveredTillShoot)
                {
                    timeToStayCoveredTillShootTemp += Time.deltaTime;
                }
                else
                {
                    ExitCoverAndShoot();
                }
            }
            else if (botIsPatrol)
            {
                MoveBotToWayPoint();
            }
            else if (!botIsStatic)
            {
                // A moving bot that neither sees the player nor patrols still heads to cover.
                RunToCover();
            }

            
        }
    }
}
