/*
 * Shows onDown while the pointer ray hits a collider tagged "moreGames" and onUp otherwise. A
 * Fire1 release over the button opens an external page whose medium parameter depends on
 * moreGames, and records a design event.
 */
using UnityEngine;

public class MoreGamesScript : MonoBehaviour {
	public Sprite onUp;
	public Sprite onDown;
	
	bool wasHit;
	
	/// <summary>
	/// The expected values are "title", "game", "win" and "lost". Any other value, including the
	/// empty default, makes a click open nothing.
	/// </summary>
	public string moreGames = "";
	
	void Start () {

	}
	
	void Update () {
		
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit)){
			
			if (hit.collider.gameObject.tag == "moreGames"){
				wasHit = true;
				GetComponent<SpriteRenderer>().sprite = onDown;
			}else{
				wasHit = false;
				GetComponent<SpriteRenderer>().sprite = onUp;
			}
			
			if (wasHit && Input.GetButtonUp("Fire1")){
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

				switch(moreGames){
					case "title":
						Application.OpenURL("http://www.cynenor.com/?utm_source="+currentURL+"&utm_medium=more-games-titleScreen&utm_campaign=total-commando");
						GA.API.Design.NewEvent("MoreGames:Title");
						break;
					case "game":

						Application.OpenURL("http://www.cynenor.com/?utm_source="+currentURL+"&utm_medium=more-games-InGame&utm_campaign=total-commando");
						GA.API.Design.NewEvent("MoreGames:Title");
						break;
					case "win":
						Application.OpenURL("http://www.cynenor.com/?utm_source="+currentURL+"&utm_medium=more-games-WinScreen&utm_campaign=total-commando");
						GA.API.Design.NewEvent("MoreGames:Title");
						break;
					case "lost":
						Application.OpenURL("http://www.cynenor.com/?utm_source="+currentURL+"&utm_medium=more-games-LostScreen&utm_campaign=total-commando");
						GA.API.Design.NewEvent("MoreGames:Title");
						break;
				}
				
				
				
			}
		}else{
			wasHit = false;
			GetComponent<SpriteRenderer>().sprite = onUp;
		}
	}
}
