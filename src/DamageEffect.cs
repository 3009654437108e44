/*
 * Fades a sprite's alpha toward zero at speed per second and, once it has faded, flashes it back
 * to alphaEffect whenever doEffect is set.
 */
using UnityEngine;

public class DamageEffect : MonoBehaviour {
	public float alphaEffect = 0.5f;
	public float speed = 2f;
	public bool doEffect;
	private Color thisColor;

	void Start () {
		thisColor = GetComponent<SpriteRenderer>().color;
		thisColor.a = 0f;
	}
	
	void Update () {

		// Example: at speed 2, an alpha of 0.5 fades out in 0.25 s. Because doEffect is cleared
		// during the fade, setting it mid-fade has no effect.
		if (thisColor.a - Time.deltaTime * speed > 0f) {
			 thisColor.a -= Time.deltaTime * speed;
			 GetComponent<SpriteRenderer>().color = thisColor;
			 doEffect = false;
		} else if (doEffect) {
			thisColor.a = alphaEffect;
			GetComponent<SpriteRenderer>().color = thisColor;
		} else {
			thisColor.a = 0f;
			GetComponent<SpriteRenderer>().color = thisColor;
		}
	}
}
