using UnityEngine;

public class Samoflange : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		// Spins 30 degrees per second around local y, independent of frame rate.
		transform.Rotate (new Vector3(0, 30, 0) * Time.deltaTime);
	}
}
