/*
 * When an object tagged "player" enters this trigger, the object named "Player" is halted in
 * place: its moving flag is cleared, the animator Speed goes to zero and CoverEnter is set.
 */
using UnityEngine;

public class PositionCollider : MonoBehaviour {
	GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "player") {
			Debug.Log ("enterCover");
			player.GetComponent<PlayerControlScript>().moving = false;
			player.GetComponent<PlayerControlScript>().anim.SetFloat("Speed", 0.0f);
			player.GetComponent<PlayerControlScript>().anim.SetBool("CoverEnter", true);
		}
	}
}
