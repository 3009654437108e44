/*
 * Turns the object each frame by speed degrees per second around each axis whose flag is set,
 * adding to its current Euler angles.
 */
using UnityEngine;

public class WheelScript : MonoBehaviour {

	Vector3 newAngles;
	public float speed = 10;
	public bool rotatingY = true;
	public bool rotatingX;
	public bool rotatingZ;
	Vector3 initEulers;
	
	// Use this for initialization
	void Start () {
		initEulers = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		newAngles = transform.eulerAngles;
		if(rotatingY){
			newAngles.y += Time.deltaTime * speed;
		}
		
		if(rotatingX){
			newAngles.x += Time.deltaTime * speed;
		}
		
		if(rotatingZ){
			newAngles.z += Time.deltaTime * speed;
		}
		
		transform.eulerAngles = newAngles;
		
	}
}
