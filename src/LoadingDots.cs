/*
 * Runs a looping three-dot loading pulse. Start must run first: it finds the children, takes the
 * first dot's x scale as the shared peak and hides all three dots. After that, each dot's uniform
 * scale rises from zero to the peak at speed1 units per second, snaps to the peak, falls back to
 * zero and repeats. Dot two starts once dot one passes half the peak, and dot three starts once
 * dot two does, so the dots ripple in sequence. The start flags are never cleared, so the offset
 * set on the first cycle persists.
 */
using UnityEngine;

public class LoadingDots : MonoBehaviour {

	private GameObject dot1;
	private GameObject dot2;
	private GameObject dot3;

	/// <summary>
	/// Peak scale shared by all three dots, read from Dot1's x before it is zeroed.
	/// </summary>
	private float initScale;
	private float dot1NewScale;
	private float dot2NewScale;
	private float dot3NewScale;

	private bool dot2CanStart;
	private bool dot3CanStart;
	public float speed1 = 2;
	private bool dot1Scaling = true;
	private bool dot2Scaling = true;
	private bool dot3Scaling = true;
	
	void Start () {
		dot1 = transform.FindChild("Dot1").gameObject;
		dot2 = transform.FindChild("Dot2").gameObject;
		dot3 = transform.FindChild("Dot3").gameObject;

		initScale = dot1.transform.localScale.x;

		dot1.transform.localScale = new Vector3(0f,0f,0f);
		dot2.transform.localScale = new Vector3(0f,0f,0f);
		dot3.transform.localScale = new Vector3(0f,0f,0f);
	}

	void Update () {

		// Scales are read back from the transforms each frame, so each transform is the only
		// lasting record of that dot's progress.
		dot1NewScale = dot1.transform.localScale.x;
		dot2NewScale = dot2.transform.localScale.x;
		dot3NewScale = dot3.transform.localScale.x;

		//Animates first dot
		if(dot1Scaling) {
			// A dot grows only while its next step stays below the peak; otherwise it snaps to the
			// peak and turns around. With initScale 1 and speed1 2 at 60 fps, each step is about
			// 0.033, so a rise takes about half a second.
			if(dot1NewScale + (Time.deltaTime * speed1) < initScale) {
				dot1NewScale = dot1NewScale + (Time.deltaTime * speed1);
				dot1Scaling = true;
				if(dot1NewScale >= (initScale / 2)) {
					// The dot2 block below runs later in this same Update, so dot two starts
					// growing in the frame this flag is set.
					dot2CanStart = true;
				}
			} else {
				dot1NewScale = initScale;
				dot1Scaling = false;
			}

			dot1.transform.localScale = new Vector3(dot1NewScale, dot1NewScale, dot1NewScale);

		} else {
			if(dot1NewScale - (Time.deltaTime * speed1) > 0) {
				dot1NewScale = dot1NewScale - (Time.deltaTime * speed1);
				dot1Scaling = false;
			} else {
				dot1NewScale = 0f;

				dot1Scaling = true;
			}

			dot1.transform.localScale = new Vector3(dot1NewScale, dot1NewScale, dot1NewScale);
		}


		//Second dot animation
		if(dot2CanStart) {
			if(dot2Scaling) {
				if(dot2NewScale + (Time.deltaTime * speed1) < initScale) {
					dot2NewScale = dot2NewScale + (Time.deltaTime * speed1);
					dot2Scaling = true;
					if(dot2NewScale >= (initScale / 2)) {
						dot3CanStart = true;
					}
				} else {
					dot2NewScale = initScale;
					dot2Scaling = false;
				}

				dot2.transform.localScale = new Vector3(dot2NewScale, dot2NewScale, dot2NewScale);
				
			} else {
				if(dot2NewScale - (Time.deltaTime * speed1) > 0) {
					dot2NewScale = dot2NewScale - (Time.deltaTime * speed1);
					dot2Scaling = false;
				} else {
					dot2NewScale = 0f;
					
					dot2Scaling = true;
				}
				
				dot2.transform.localScale = new Vector3(dot2NewScale, dot2NewScale, dot2NewScale);
			}
		}

		//Third dot animation
		if(dot3CanStart) {
			if(dot3Scaling) {
				if(dot3NewScale + (Time.deltaTime * speed1) < initScale) {
					dot3NewScale = dot3NewScale + (Time.deltaTime * speed1);
					dot3Scaling = true;
				} else {
					dot3NewScale = initScale;
					dot3Scaling = false;
				}

				dot3.transform.localScale = new Vector3(dot3NewScale, dot3NewScale, dot3NewScale);
				
			} else {
				if(dot3NewScale - (Time.deltaTime * speed1) > 0) {
					dot3NewScale = dot3NewScale - (Time.deltaTime * speed1);
					dot3Scaling = false;
				} else {
					dot3NewScale = 0f;
					
					dot3Scaling = true;
				}
				
				dot3.transform.localScale = new Vector3(dot3NewScale, dot3NewScale, dot3NewScale);
			}
		}

	}
}
