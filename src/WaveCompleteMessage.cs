/*
 * Slides a message from initPos toward x 0, holds it there for timeToStayMiddle seconds, then
 * slides it on to -initPos.x and hides itself. Start hides the object, so another script must
 * activate it and set animate; the phase flags reset at the end so it can play again.
 */
using UnityEngine;

public class WaveCompleteMessage : MonoBehaviour {

	bool moveIn = true;
	public bool animate;
	public float speeed = 3;
	float tempX;
	
	public float timeToStayMiddle = 1;
	bool stayMiddle;
	
	bool moveOut;
	public float timeToStayTemp;
	
	public Vector3 initPos;
	
	// Use this for initialization
	void Start () {
		transform.localPosition = initPos;
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(animate){
			if(moveIn){
				tempX = transform.localPosition.x;
				// At speeed 3 and initPos.x 6 the slide in takes two seconds; the last step snaps
				// to exactly 0.
				if(tempX - Time.deltaTime * speeed > 0){
					tempX -= Time.deltaTime * speeed;
					transform.localPosition = new Vector3(tempX, initPos.y, initPos.z);
				} else {
					transform.localPosition = new Vector3(0, initPos.y, initPos.z);
					moveIn = false;
					stayMiddle = true;
				}
			}
			
			if(stayMiddle){
				if(timeToStayTemp + Time.deltaTime < timeToStayMiddle){
					timeToStayTemp += Time.deltaTime;
				} else {
					timeToStayTemp = 0;
					stayMiddle = false;
					moveOut = true;
				}
			}
			
			if(moveOut){
				tempX = transform.localPosition.x;
				if(tempX - Time.deltaTime * speeed > -initPos.x){
					tempX -= Time.deltaTime * speeed;
					transform.localPosition = new Vector3(tempX, initPos.y, initPos.z);
				} else {
					transform.localPosition = initPos;
					moveOut = false;
					animate = false;
					moveIn = true;
					gameObject.SetActive(false);
				}
			}
		}
		
	}
}
