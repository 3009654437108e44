using UnityEngine;

public class ShootScopeButton : MonoBehaviour {

	private bool wasHit;
	GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () {

		// Fires once on release of Fire1, not while held.
		if (Input.GetButtonUp ("Fire1")) {
			player.GetComponent<PlayerControlScript>().shootButtonShown = true;
			player.GetComponent<ShootScript>().ShootWithScope();
		}
		else 
		{
			wasHit = false;
		}
	}
}
