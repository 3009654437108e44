using UnityEngine;

public class HUDFPS : MonoBehaviour {
	
	public float updateInterval = 0.5f;
		
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	public float averageFPS;
	public static float fps = 0;
	public static string displayFPS;
	
	void  Start () {
		timeleft  =  updateInterval;
	}
	
	void  Update () {
		// A paused frame (time scale 0) adds nothing.
		if(Time.timeScale == 0)
			return;
		timeleft  -= Time.deltaTime;		
		// Adds the instantaneous fps; dividing by frames gives the mean over the interval, for
		// example 30 frames at 60 fps gives 1800/30 = 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if(timeleft <= 0.0) {						
			fps = (accum/frames);

			displayFPS = string.Format("{0:F2} FPS",fps); 
			
			// Running average weighted toward recent intervals; each older interval counts half as
			// much as the next.
			averageFPS = (averageFPS + fps)/2f;
			
			timeleft  =  updateInterval;
			accum  =  0;
			frames  =  0;
		}
		
		
	}

	void OnGUI() {
	}
}
