using UnityEngine;

/// <summary>
/// Starts the second camera position of the cinematic when an object tagged train enters this
/// trigger.
/// </summary>
public class TrainTrigger : MonoBehaviour {

    public bool triggered = false;
    public GameObject cine;
    
    
    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "train" && !triggered)
        {
            cine.GetComponent<Cinematic1Script>().camPos2 = true;
        }
    }
}
