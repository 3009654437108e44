using UnityEngine;

public class ColliderScript : MonoBehaviour {

	//variables for cameras
	public GameObject cameraPosition;
	GameObject camera;
	
	//variables for the player
	public GameObject playerPosition;
	GameObject player;
	
	//variables for the camera lookat object which was used for the collider
	public GameObject coverLookAt;
	public GameObject cameraLookAt;
	public GameObject cameraScopePosition;
	public bool shootingLeft;
	
	//variable for animator
	Animator animator;
	
	
	// Use this for initialization
	void Start () {
		// The player must be named "Player" and carry an Animator, and a main camera must exist,
		// or Start fails.
		camera = Camera.main.gameObject;
		player = GameObject.Find("Player").gameObject;
		animator = player.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
	}
	
	void OnTriggerExit(){
	}
}
