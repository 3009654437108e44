/*
 * Reloads the scene named TestScene when the first touch ends over a collider tagged
 * "resetButton". The collider is found by a ray cast from the main camera through the touch point.
 * wasHit is recomputed on every frame.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour {

	// Use this for initialization
	private bool wasHit;
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount > 0) 
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended) 
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
				
				RaycastHit hit;
				
				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) 
				{
					if (hit.transform.gameObject.tag == "resetButton") 
					{
						wasHit = true;
					} 
					else 
					{
						wasHit = false;
					}
				} 
				else 
				{
					wasHit = false;
				}
				if (wasHit) 
				{
					Debug.Log("RESET");
					Application.LoadLevel("TestScene");
				}
				
			}
			else 
			{
				wasHit = false;
			}
		} 
		else 
		{
			wasHit = false;
		}
	}
}
