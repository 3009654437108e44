/*
 * Times out each fired bullet and resolves what it hits. A trigger hit plays a ricochet sound,
 * then either damages the player, kills a bot through its body collider, or removes the bullet at
 * once when it strikes anything untagged. Shooters such as BotControlScript set damagePerBullet
 * and spawnByEnemy on the bullet before it can hit anything.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	float bulletTimer = 0;
	bool bulletHit = false;
	float bulletLifeTimer = 0;
	/// <summary>
	/// Seconds a bullet lingers after a hit. An unhit bullet lives twice this long, so with 2 it is
	/// removed after 4 seconds of flight.
	/// </summary>
	float bulletLife = 2;
	public int damagePerBullet;
	public bool canDoDamage = false;
    GameObject ricoSound;
    public bool spawnByEnemy;

	// Use this for initialization
	void Start ()
	{

    }

    void AddRicoSound(Vector3 pos)
    {
        ricoSound = Instantiate(Resources.Load("Sounds/ricoBullet")) as GameObject;
        ricoSound.transform.position = pos;
        ricoSound.GetComponent<InGameSounds>().PlaySound();
    }

	// Update is called once per frame
	void Update () {

		// A bullet that hit the player or a bot is not destroyed on impact but kept for bulletLife
		// more seconds.
		if(bulletHit)
		{

			bulletTimer+= Time.deltaTime;

			if(bulletTimer > bulletLife)
			{
				Destroy(gameObject);
			}
		}
		else
		{
			bulletLifeTimer += Time.deltaTime;

			if(bulletLifeTimer > bulletLife*2)
			{
				Destroy (gameObject);
			}
		}
			
		

	}

	void OnTriggerEnter(Collider other)
	{
        // The ricochet sound plays on every trigger entry, including entries after the first hit.
        AddRicoSound(transform.position);

		// Only the first trigger entry counts; later entries only add the sound.
		if(!bulletHit)
		{
			bulletHit = true;
			if(other.gameObject.tag=="player" || other.gameObject.tag == "enemy")
			{
				canDoDamage = true;

                if(other.gameObject.tag == "player")
                {
                    other.gameObject.GetComponent<PlayerTakeDamage>().TakeDamage(damagePerBullet);
                }
                else
                {
                    Debug.Log("BulletHit");

                    // Before KillBot, the medals on the bot's EnemyCollider are doubled when the
                    // camera is scoped and tripled otherwise. Bullets fired by bots (spawnByEnemy)
                    // skip all of this, so they cannot score kills.
                    if(other.gameObject.name == "BodyCollider")
                    {
                        if(!spawnByEnemy) //bot cant make kill
                        {
                            if (Camera.main.GetComponent<ThirdPersonCamera>().useScope)
                            {
                                other.gameObject.GetComponent<EnemyCollider>().medals *= 2;
                            }
                            else
                            {
                                other.gameObject.GetComponent<EnemyCollider>().medals *= 3;
                            }

                            other.gameObject.GetComponent<EnemyCollider>().KillBot();
                        }
                        
                    }
                    else
                    {
						Debug.Log(other.gameObject.name);
                        // Hitting any other enemy-tagged collider looks for a child named
                        // BodyCollider and scores the same way.
                        if(other.gameObject.transform.FindChild("BodyCollider") != null && !spawnByEnemy)
                        {
                            if (Camera.main.GetComponent<ThirdPersonCamera>().useScope)
                            {
                                other.gameObject.transform.FindChild("BodyCollider").GetComponent<EnemyCollider>().medals *= 2;
                            }
                            else
                            {
                                other.gameObject.transform.FindChild("BodyCollider").GetComponent<EnemyCollider>().medals *= 3;
                            }

                            other.gameObject.transform.FindChild("BodyCollider").GetComponent<EnemyCollider>().KillBot();
                        }
                    }
                }
				
			}
			else
			{
				// Anything untagged stops the bullet and removes it immediately.
				rigidbody.isKinematic = true;
				Destroy (gameObject);
			}
			
		}
	}
}
