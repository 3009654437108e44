/*
 * Leaves scope mode when the Fire3 button is released: it flags the close-zoom button, turns off
 * camera zoom and ends scope shooting.
 */
using UnityEngine;

public class CloseScopeButton : MonoBehaviour {

	bool wasHit = false;
	GameObject player;
	
	void Start () {
		player = GameObject.Find ("Player").gameObject;
	}

	void Update () {

		if(Input.GetButtonUp("Fire3"))
		{
			player.GetComponent<PlayerControlScript>().closeZoomButtonShown = true;
			Camera.main.GetComponent<ThirdPersonCamera>().cameraZoom = false;
			player.GetComponent<ShootScript>().EndScopeShoot();
		}
	}
}
