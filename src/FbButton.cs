/*
 * Opens an external page and passes an event name to GA.API.Design.NewEvent when Fire1 is released
 * while the mouse ray hits an object tagged facebookButton. fbHit tracks whether the cursor is
 * over that button.
 */
using UnityEngine;

public class FbButton : MonoBehaviour {

	private GameObject facebookObj;
	private bool fbHit;

	void Start () {
		facebookObj = GameObject.Find("FB").gameObject;
	}

	void Update () {
		RaycastHit hit;
		hit  =  new  RaycastHit(); 
		
		Ray ray  =  Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit)) {
			if (hit.transform.gameObject.tag == "facebookButton") {
				fbHit = true;
			} else {
				fbHit = false;
			}
			if (fbHit && Input.GetButtonUp("Fire1")) { 
				Application.OpenURL("https://www.facebook.com/example.studio");
				GA.API.Design.NewEvent ("Facebook");
			}
		} else {
			fbHit = false;
		}
	}
}
