/*
 * Holds the animator's JumpDown flag true while this object overlaps an object named JumpTrigger.
 */
using UnityEngine;

public class AnimTriggers : MonoBehaviour {
	
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator>();
	}

	void OnTriggerEnter (Collider col)
	{
		// Matching is by exact object name, so a trigger with any other name is ignored.
		if (col.gameObject.name == "JumpTrigger") {
			animator.SetBool("JumpDown", true);
		}
	}

	void OnTriggerExit (Collider col)
	{
		if (col.gameObject.name == "JumpTrigger") {
			animator.SetBool("JumpDown", false);
		}
	}

}
