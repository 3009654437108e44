/*
 * While the pointer ray hits any collider tagged "logo", the logo sprite fades to half alpha, and
 * other hits restore full alpha. A Fire1 release over it opens an external page tagged with the
 * hosting page's domain and records a "Logo" event.
 */
using UnityEngine;

public class LogoScript : MonoBehaviour {
	Color mouseUpColor;
	bool logoHit;
	
	void Start () {
		mouseUpColor = GetComponent<SpriteRenderer>().color;
	}
	
	void Update () {
		
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit)){
			
			//If the Ray hit this object, we set a bool and change the color accordingly
			if (hit.collider.gameObject.tag == "logo"){
				logoHit = true;
				mouseUpColor.a = 0.5f;
				GetComponent<SpriteRenderer>().color = mouseUpColor;
			}else{
				logoHit = false;
				mouseUpColor.a = 1f;
				GetComponent<SpriteRenderer>().color = mouseUpColor;
			}
			
			if (logoHit && Input.GetButtonUp("Fire1")){	
				string currentURL; 
				//Open a new URL
				try
				{
					currentURL = Application.absoluteURL.Split('/')[2].Replace("www.", string.Empty);
				}
				catch
				{
					currentURL = Application.absoluteURL;
				}
				
				Application.OpenURL("http://www.cynenor.com/?utm_source="+currentURL+"&utm_medium=logo&utm_campaign=total-commando");

				GA.API.Design.NewEvent("Logo");
			}
		}else{
			logoHit = false;
		}
	}
}
