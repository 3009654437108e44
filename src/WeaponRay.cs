using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WeaponRay : MonoBehaviour {

	public LineRenderer laserPrefab;
	public Transform spawnPos;
	public Vector3 hitPoint;
	LineRenderer laser;
	public bool shoot;
	float rayTimer;
	
	// Use this for initialization
	void Start () {
		laser = new LineRenderer();
		spawnPos = transform.Find("SpawnBulletPoint");
		hitPoint = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		// A shot creates a laser if none exists, or keeps it up; the request is used up.
		if(shoot){
			if(laser == null){
				laser = Instantiate(laserPrefab) as LineRenderer;
				laser.SetWidth(0.05f, 0.05f);
			}
			rayTimer = 0;
			shoot = false;
		} else if(rayTimer > 0.1f && laser != null){
			rayTimer = 0;
			Destroy(laser.gameObject);
		}
		
		if(laser != null){
			// Endpoints follow the muzzle and hitPoint every frame, so hitPoint can be updated
			// while the laser is visible.
			laser.SetPosition(0, spawnPos.position);
			laser.SetPosition(1, hitPoint);
			rayTimer += Time.deltaTime;
		}
	}
}
