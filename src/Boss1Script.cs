/*
 * Drives a stationary boss that fires bursts of bullets at a jittered point near the player. It
 * does this while the player is within rangePlayerDistance and the player's PlayerControlScript
 * reports no finished, lost or paused game. Update reads the game state, tests the range, then
 * calls StaticShoot. StaticShoot picks an aim point when a burst starts, spawns bulletsPerRate
 * bullets spaced by 1/weaponsFireRate seconds, then waits timeBetweenFireRate before the next
 * burst. Bullet hits lower health, and reaching zero marks the boss dead, flags the wave and game
 * as done on the player, and hides its visual object.
 */
using UnityEngine;

public class Boss1Script : MonoBehaviour {

    public float health;
    
    public Transform povit;
    public GameObject player;
    private Vector3 shootAt;

    public float shootRangeError = 0.5f;

    public float timeToStayOnShoot;
    private float timeToStayOnShootTemp;
    public float timeToStayAfterShoot;
    private float timeToStayAfterShootTemp;

    public GameObject spawnPoint;
    public float projectileSpeed;

    //rate of fire
    public float weaponsFireRate;
    public float timeBetweenFireRate;
    private float timeBetweenFireRateTemp;
    //amount of bullets
    public int bulletsPerRate;
    //damage pure bullet
    public int damagePerBullet;

    public float timeBetweenSpawnBullet;
    private float timeBetweenSpawnBulletTimer;

    private float timeBetweenFireRateTimer;
    private int currentBullet;

    private bool gameDone;
    private bool gameOver;
    private bool gamePaused;

    private float distanceToPlayer;
    private bool seenPlayer;
    public float rangePlayerDistance;
    private bool bossDead;

    //dissable this to dissapear
    public GameObject thisRenderer;

	void Start () {
        // Overwrites any inspector-assigned player with the scene object named Player, which every
        // later method relies on.
        player = GameObject.Find("Player").gameObject;
	}

    void GetGameState()
    {
        // These flags are re-read from the player every frame, so the boss stops as soon as the
        // player's script sets any of them.
        gameDone = player.GetComponent<PlayerControlScript>().gameDone;
        gameOver = player.GetComponent<PlayerControlScript>().gameOver;
        gamePaused = player.GetComponent<PlayerControlScript>().gamePaused;
    }

    float GetDistance(Vector3 point1, Vector3 point2)
    {
        return Vector3.Distance(point1, point2);
    }

    void CheckIfSeenPlayer()
    {
        distanceToPlayer = GetDistance(transform.position, player.transform.position);
        // The comparison is strictly less than, so a player exactly at rangePlayerDistance counts
        // as unseen; seenPlayer is recomputed each frame.
        if (distanceToPlayer < rangePlayerDistance)
        {
            seenPlayer = true;
        }
        else
        {
            seenPlayer = false;

        }
    }

    void StaticShoot()
    {

        if (currentBullet == 0)
        {
            // The aim point is fixed only when a burst starts, so every bullet in that burst flies
            // toward the same point.
            shootAt = player.transform.FindChild("PlayerMiddle").gameObject.transform.position;

            // Half the bursts aim off to the negative side, the others to the positive side.
            float randomizeShootAtRight = Random.Range(0f, 1f);
            if(randomizeShootAtRight < 0.5f)
            {
                shootRangeError = -Mathf.Abs(shootRangeError);
            }
            else if (shootRangeError < 0)
            {
                shootRangeError = -shootRangeError;
            }


            // Each axis is drawn between the target and the target plus the signed error, e.g. x 4
            // with error -0.5 gives a value from 3.5 to 4.
            shootAt.x = Random.Range(shootAt.x, shootAt.x + shootRangeError);
            shootAt.y = Random.Range(shootAt.y, shootAt.y + shootRangeError);
            shootAt.z = Random.Range(shootAt.z, shootAt.z + shootRangeError);

            
        }
            if (currentBullet < bulletsPerRate)
            {
                timeBetweenSpawnBulletTimer += Time.deltaTime;
                // Bullets are spaced 1/weaponsFireRate seconds apart, e.g. a rate of 4 gives one
                // bullet every 0.25 s; the timer resets after each spawn.
                if (timeBetweenSpawnBulletTimer > 1 / weaponsFireRate)
                {
                    GameObject newInstance;
                    newInstance = Instantiate(Resources.Load("Weapons/Bullet1")) as GameObject;
                    newInstance.transform.position = spawnPoint.transform.position;
                    newInstance.transform.rotation = spawnPoint.transform.rotation;
                    newInstance.GetComponent<BulletScript>().spawnByEnemy = true;

                    // While the player cannot take damage, bullets still fire but carry zero
                    // damage.
                    if (player.GetComponent<PlayerControlScript>().canTakeDamege == false)
                    {
                        newInstance.GetComponent<BulletScript>().damagePerBullet = 0;
                    }
                    else
                    {
                        newInstance.GetComponent<BulletScript>().damagePerBullet = damagePerBullet;
                    }

                    newInstance.transform.LookAt(shootAt);
                    // The boss turns to face the aim point each time a bullet spawns.
                    transform.LookAt(shootAt);
                    newInstance.rigidbody.AddForce(newInstance.transform.forward * projectileSpeed);
                    currentBullet++;
                    timeBetweenSpawnBulletTimer = 0;
                }
            }
            else
            {
                // After the pause of timeBetweenFireRate, setting currentBullet to 0 makes the next
                // call pick a fresh aim point and begin a new burst.
                timeBetweenFireRateTemp += Time.deltaTime;
                if (timeBetweenFireRateTemp > timeBetweenFireRate)
                {
                    timeBetweenFireRateTemp = 0;
                    currentBullet = 0;
                }
            }
        
    }




	void Update () {
        GetGameState();
        if (!gameDone && !gameOver && !gamePaused && !bossDead)
        {
            CheckIfSeenPlayer();
            if (seenPlayer)
            {
                StaticShoot();
            }
        }
        
	}

    void KillBoss()
    {
        //removes the sprite

        thisRenderer.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.tag);
        if (!bossDead)
        {
            if (other.gameObject.tag == "bullet")
            {
                Debug.Log(other.gameObject.GetComponent<BulletScript>().damagePerBullet);
                health -= other.gameObject.GetComponent<BulletScript>().damagePerBullet;
                Debug.Log("BossHealth " + health);
                if (health <= 0 && !bossDead)
                {
                    // Setting bossDead stops Update from firing and makes later hits ignored.
                    bossDead = true;
                    player.GetComponent<PlayerControlScript>().waveComplete = true;
                    player.GetComponent<PlayerControlScript>().gameDone = true;
                    KillBoss();
                }
            }
        }
    }
}
