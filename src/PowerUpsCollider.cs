/*
 * Runs a two-stage pickup once a bullet enters this trigger. The player gets healthValue and
 * weaponsValue at once. The health model then drifts toward a raised position and shrinks, and is
 * destroyed when small enough. The ammo model then makes the same move, and the whole object is
 * destroyed.
 */
using UnityEngine;

public class PowerUpsCollider : MonoBehaviour {

	public bool wasHit;
	GameObject player;
	public int healthValue;
	public int[] weaponsValue;
	public GameObject healthPowerUp;
	Vector3 newHealthPos;
	public float healthFinalY;
	bool healthGone;
	public float speed = 10.0f;
	public GameObject ammo;
	// Use this for initialization
	void Start () 
	{
		player = GameObject.Find ("Player").gameObject;
		newHealthPos = healthPowerUp.transform.localPosition;
		// The target is the health model's start position raised by healthFinalY, and the ammo
		// model reuses it.
		newHealthPos.y += healthFinalY;
		healthGone = false;
		ammo.SetActive (false);
	}
	// Update is called once per frame
	void Update () 
	{
		if (wasHit && !healthGone) 
		{
			transform.gameObject.GetComponent<MeshRenderer>().enabled = false;
			healthPowerUp.transform.localPosition = Vector3.Lerp (healthPowerUp.transform.localPosition, newHealthPos, Time.deltaTime * speed);
			// Lerp toward a scale of 0.2 only approaches it, so the 0.21 threshold below is what
			// ends each stage.
			healthPowerUp.transform.localScale = Vector3.Lerp (healthPowerUp.transform.localScale, new Vector3 (0.2f, 0.2f, 0.2f), Time.deltaTime * speed);
		}
		if (!healthGone) 
		{
			if (healthPowerUp.transform.localScale.x <= 0.21f) {
				healthGone = true;
				Destroy (healthPowerUp);
				ammo.SetActive (true);
			}
		}
		if (healthGone) {
			ammo.transform.localPosition = Vector3.Lerp (ammo.transform.localPosition, newHealthPos, Time.deltaTime * speed);
			ammo.transform.localScale = Vector3.Lerp (ammo.transform.localScale, new Vector3(0.2f, 0.2f, 0.2f), Time.deltaTime * speed);
			if (ammo.transform.localScale.x < 0.21f) {
				Destroy (gameObject);
			}
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "bullet" && !wasHit) {
			player.GetComponent<PlayerControlScript> ().GetPowerUp (healthValue, weaponsValue);
			wasHit = true;
		}
	}
}
