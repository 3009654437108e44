/*
 * Toggles the camera's scope mode from a button in the scene. Releasing Fire1 over a collider
 * tagged "scopeButton" flips checkedState. The checkmark sprite and ThirdPersonCamera.useScope
 * follow it unless the camera is zoomed. Start first copies useScope into both.
 */
using UnityEngine;

public class ScopeButton : MonoBehaviour {

	public GameObject checkedSprite;
	private bool wasHit;
	public bool checkedState;
	GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").gameObject;
		if (!Camera.main.GetComponent<ThirdPersonCamera> ().useScope) 
		{
			checkedSprite.SetActive(false);
			checkedState = false;
		} 
		else 
		{
			checkedSprite.SetActive(true);
			checkedState = true;
		}
	}

	public void checkZoomState()
	{
		// This only acts when both grenade flags on PlayerControlScript are true. checkedState
		// flips even when cameraZoom blocks the sprite and useScope change, so the two can then
		// differ.
		if (player.GetComponent<PlayerControlScript> ().grenadeButtonShown 
		    && player.GetComponent<PlayerControlScript> ().grenadeZoneShown) {
			player.GetComponent<PlayerControlScript> ().zoomButtonShown = true;
			checkedState = !checkedState;

			if (checkedState) {
				if (!Camera.main.GetComponent<ThirdPersonCamera> ().cameraZoom) {
					checkedSprite.SetActive (true);
					Camera.main.GetComponent<ThirdPersonCamera> ().useScope = true;
				}
			} else {
				if (!Camera.main.GetComponent<ThirdPersonCamera> ().cameraZoom) {
					checkedSprite.SetActive (false);
					Camera.main.GetComponent<ThirdPersonCamera> ().useScope = false;
				}
				                }
		}
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		wasHit = Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.transform.gameObject.tag == "scopeButton";
		if (wasHit && Input.GetButtonUp("Fire1")) {
			checkZoomState();
		}
	}
}
