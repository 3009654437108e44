using UnityEngine;

public class RollTrigger : MonoBehaviour {
	GameObject player;
	Animator animator;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").gameObject;
		animator = player.GetComponent <Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "player") {
			// Roll is set only on entry; nothing here clears it.
			player.GetComponent<PlayerControlScript>().anim.SetBool("Roll", true);
		}
	}
}
