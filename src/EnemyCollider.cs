/*
 * Turns a bullet hit on a bot's head collider into a kill. The kill awards medals to the player,
 * leaves a glow effect where the bot stood, advances the wave kill counter kept on the player's
 * PlayerControlScript and destroys the bot. The wave is complete when that shared counter reaches
 * the child count the wave container had at Start.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour {
	public bool isHead;

	private GameObject player;
	public GameObject waveBotContainer;
	public GameObject thisParent;

	private int nrOfBotsOnLevel;
	private bool wasHit;
	private GameObject holyShine;

	public int medals = 1;

	void Start () {
		nrOfBotsOnLevel = waveBotContainer.transform.childCount;
		player = GameObject.Find("Player").gameObject;
	}

	void Update () {
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "bullet") {
			if (isHead) {
				// wasHit stops a second bullet from killing the same bot again before the destroy
				// takes effect at the end of the frame.
				if (!wasHit){
					KillBot();
				}
			} else {
				Debug.Log("Body");
			}
		}
	}

	public void KillBot() {
		wasHit = true;
		player.GetComponent<PlayerControlScript>().GetMedals(medals);

		holyShine = Instantiate(Resources.Load("Bots/HolyShineBot")) as GameObject;
		holyShine.transform.position = transform.parent.transform.position;
		// The effect is parented above thisParent, so it survives the bot's destruction below.
		holyShine.transform.parent = thisParent.transform.parent.transform;
		
		CheckForWaveComplete();
		
		Destroy(thisParent.gameObject);
	}

	private void CheckForWaveComplete () { 
		player.GetComponent<PlayerControlScript>().botOnWaveKilled++;
		player.GetComponent<PlayerControlScript>().SetBotsOnWaveDisplay();
		
		//check if is wave complete
		if (player.GetComponent<PlayerControlScript>().botOnWaveKilled == nrOfBotsOnLevel) {
			player.GetComponent<PlayerControlScript>().botOnWaveKilled = 0;
			player.GetComponent<PlayerControlScript>().waveComplete = true;
		}
	}
}
