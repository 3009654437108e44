using UnityEngine;

public class PlayerTakeDamage : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "bullet")
		{
		}
	}

	public void TakeDamage(int damage)
	{
		// Subtracts with no clamp, so health can go below zero; a negative damage heals.
		transform.gameObject.GetComponent<PlayerControlScript>().currentHealth -= damage;
		transform.gameObject.GetComponent<PlayerControlScript>().damageEffect.GetComponent<DamageEffect>().doEffect = true;
	}
}
