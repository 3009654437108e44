/*
 * Shows one gun's magazine as a vertical stack of bullet sprites under this object. While that gun
 * is selected, it shows or hides sprites whenever the player's count for the gun changes.
 */
using UnityEngine;

public class BulletsHolder : MonoBehaviour {

	public int gunID;
	public int numberOfBullets;
	public float bulletScale;
	public float bulletsYDelimit;
	float bulletsYDelimTemp;
	public GameObject currentWeaponSprite;
	public GameObject[] bullets;
	public GameObject player;



	// Use this for initialization
	void Start () {

		player = GameObject.Find ("Player").gameObject;
		numberOfBullets = player.GetComponent<PlayerControlScript> ().bulletsPerMagazine [gunID];
		bullets = new GameObject[numberOfBullets];

		for (int i = 0; i < bullets.Length; i++) {

			bullets[i] = Instantiate(currentWeaponSprite , new Vector3(0 , 0 ,0 ) , Quaternion.identity) as GameObject;
			bullets[i].transform.parent = gameObject.transform;
			// Sprites stack upward from zero, so with bulletsYDelimit 0.2 the third sprite sits at
			// y 0.4.
			bullets[i].transform.localPosition = new Vector3(0, bulletsYDelimTemp , 0);
			bullets[i].transform.localScale = new Vector3(bulletScale , bulletScale , bulletScale);
			bullets[i].transform.localEulerAngles = new Vector3(0 , 0 , 0);
			bulletsYDelimTemp += bulletsYDelimit;
			bullets[i].gameObject.name = "Bullet" + i;
		
		}
	}

	public void SetBullets()
	{
	
		for (int x= 0; x < bullets.Length; x++) {
		
			bullets[x].SetActive(false);
		
		}
		
		// numberOfBullets must not exceed the array size fixed in Start, or this indexing fails.
		for (int i = 0; i < numberOfBullets; i++) {
			
			bullets[i].SetActive(true);
			
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// A holder for a gun that is not selected keeps its last display until the gun is chosen
		// again.
		if (gunID == player.GetComponent<PlayerControlScript>().currentWeapon) {
		
			if(numberOfBullets != player.GetComponent<PlayerControlScript>().bulletsPerMagazine[gunID])
			{
			
				numberOfBullets = player.GetComponent<PlayerControlScript>().bulletsPerMagazine[gunID];

				SetBullets();

			
			}
		
			
		
		}

	}
}
