/*
 * Places the loading screen at pos, then tweens it in local space to x 0, y 0 at its own z over
 * timeToStay. When the tween completes, it calls LoadingAnimationComplete on General, which loads
 * the stored scene.
 */
using UnityEngine;

public class LoadingAnimation : MonoBehaviour {
	public Vector3 pos;
	public float timeToStay = 0.2f;
	
	void Start () {
		transform.localPosition = pos;
		transform.localEulerAngles = new Vector3(0, 0 , 0);

		GameObject.Find("General").gameObject.GetComponent<CustomTween>().CustomTweenType("MoveTo", transform.gameObject, 0, 0, transform.localPosition.z, timeToStay, iTween.EaseType.linear.ToString() , true, "LoadingAnimationComplete");
	}
	
	void Update () {
	}
}
