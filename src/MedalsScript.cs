/*
 * Plays one grow-and-shrink pulse each time startAnimation is set. The uniform scale rises to
 * finalScale, falls back to the scale recorded in Start, and then startAnimation is cleared.
 */
using UnityEngine;

public class MedalsScript : MonoBehaviour {

	Vector3 initScale;
	public Vector3 finalScale;
	public float speed;
	public bool startAnimation;
	
	bool animationStarted;
	float tempScale;
	bool goingUp = true;
	
	void Start () {
		initScale = transform.localScale;
	}

	void Update () {
		if(startAnimation){
			Animate();
		}
	}
	
	private void Animate(){
		if(goingUp){
			tempScale = transform.localScale.x;
			if(tempScale + Time.deltaTime * speed < finalScale.x){
				// The scale grows 1.5 times faster than it shrinks below, and only the x component
				// drives all three axes.
				tempScale += Time.deltaTime * speed * 1.5f;
				transform.localScale = new Vector3(tempScale, tempScale, tempScale);	
			}else{
				transform.localScale = finalScale;
				goingUp = false;
			}
			
		}else{
			tempScale = transform.localScale.x;
			if(tempScale - Time.deltaTime * speed > initScale.x){
				tempScale -= Time.deltaTime * speed;
				transform.localScale = new Vector3(tempScale, tempScale, tempScale);	
			}else{
				transform.localScale = initScale;
				goingUp = true;
				startAnimation = false;
			}
		}
	}
}
