/*
 * Runs a toggle that switches the player between shooting and grenade mode, raycasting the mouse
 * each frame. Turning it on needs at least one grenade; it then hides the bullet, magazine and
 * scope controls and enables throwing on ShootScript. Turning it off, or running out of grenades,
 * restores those controls and deactivates throwing.
 */
using UnityEngine;

public class GrenadeButton : MonoBehaviour {

	public GameObject checkedSprite;
	private bool wasHit;
	public bool checkedState;

	public GameObject bullets;
	public GameObject magazines;
	public GameObject scopeButton;
	private GameObject player;

	void Start () {
		player = GameObject.Find("Player").gameObject;
		checkedSprite.SetActive(false);
		checkedState = false;
		bullets.SetActive(true);
		magazines.SetActive(true);
		scopeButton.SetActive(true);
		player.GetComponent<ShootScript>().canThrowGrenade = false;
	}

	void Update () {
		Ray ray  =  Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
			if (hit.transform.gameObject.tag == "grenadeButton") {
				wasHit = true;
			} else {
				wasHit = false;
			}
		} else {
			wasHit = false;
			if (!checkedState) {
				bullets.SetActive(true);
				magazines.SetActive(true);
				checkedSprite.SetActive(false);
				player.GetComponent<ShootScript>().DeactivateThrowGrenade();
			} else {
				bullets.SetActive(false);
				magazines.SetActive(false);
			}
		}

		if (wasHit && Input.GetButtonUp("Fire1")) {
			// The state flips before the grenade count is checked. With 0 grenades it becomes true
			// with nothing shown, and the out-of-grenades block at the end of Update turns it back
			// off in the same frame.
			checkedState = !checkedState;
			if(checkedState) { 
				if (player.GetComponent<PlayerControlScript>().currentGrenades > 0) {
					checkedSprite.SetActive(true);

					player.GetComponent<ShootScript>().canThrowGrenade = true;
					player.GetComponent<ShootScript>().CanThrowGrenade();
					bullets.SetActive(false);
					magazines.SetActive(false);
					scopeButton.SetActive(false);
					player.GetComponent<PlayerControlScript>().grenadeButtonShown = true;

				}			
			} else {
				checkedSprite.SetActive(false);
				bullets.SetActive(true);
				magazines.SetActive(true);
				scopeButton.SetActive(true);
				player.GetComponent<ShootScript>().DeactivateThrowGrenade();
				player.GetComponent<ShootScript>().canThrowGrenade = false;

			}
		}

		if (player.GetComponent<PlayerControlScript>().currentGrenades == 0 && checkedState) {
			checkedState = false;
			checkedSprite.SetActive(false);
			bullets.SetActive(true);
			magazines.SetActive(true);
			scopeButton.SetActive(true);
			player.GetComponent<ShootScript>().DeactivateThrowGrenade();
			player.GetComponent<ShootScript>().canThrowGrenade = false;
		}
	}
}
