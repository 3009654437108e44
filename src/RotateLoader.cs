using UnityEngine;

public class RotateLoader : MonoBehaviour {

	public float speed;
	Vector3 currentAngles;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		currentAngles = transform.localEulerAngles;
		// Subtracting rotates clockwise around z at speed degrees per second.
		currentAngles.z -= Time.deltaTime * speed;
		transform.localEulerAngles = currentAngles;
	}
}
