/*
 * Drives a camera from FixedUpdate through three modes chosen by public flags, and shows or hides
 * on-screen buttons to match. While the PlayerControlScript on the object named Player reports no
 * game done, game over or pause, the camera turns toward a cinematic transform, eases to a fixed
 * or free position, or zooms into a scope view that narrows the field of view and shrinks the
 * scope and two side interface objects. Otherwise it hides the buttons and rises to look down at
 * the player. Start finds Player, ScopeButton, LeftInterface and RightInterface by name for
 * FixedUpdate to use.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour {

    public float smooth = 3f;
    public bool fixedCam = true;

    public Transform standardPos;       // Camera initial POsition
    Transform lookAtPos;
    public Transform newPos;          // Camera NEW Position
    public Transform cameraLookAt;
    public bool cameraZoom = false;

    public GameObject gunScope;
    /// <summary>
    /// Overwritten in Start with the scope's x scale when gunScope is set, and used for all three
    /// axes when the scope is reset.
    /// </summary>
    public float gunScopeInitScale;
    public float gunScopeFinalScale;
    public bool useScope = false;
    /// <summary>
    /// Field-of-view degrees removed per second while zooming; the scope and interface scales
    /// shrink by twice deltaTime divided by this value per step.
    /// </summary>
    public float zoomEffectSpeed = 10000;
    GameObject player;

    public int initFiedlOfView = 60;
    public int zoomFieldOfView = 30;

    GameObject interfataLeft;
	GameObject interfataRight;
	
	GameObject scopeButton;
	public GameObject shootButton;
	public GameObject closeScopeButton;
	public GameObject grenadeButton;
	float interfataInitScaleX;
	
	public float interfataFinalScaleX = 0.5f;
	public bool useBlur = false;
    public Vector3 cameraScopePosition;

    // CINEMATIC
    public bool hasCinematic = false;
    public Transform cameraCinematicPos;

	// Use this for initialization
	void Start () {

        if (gunScope != null)
        {
            gunScopeInitScale = gunScope.transform.localScale.x;
        }
        player = GameObject.Find("Player").gameObject;

        shootButton.SetActive(false);
        closeScopeButton.SetActive(false);
        
        scopeButton = GameObject.Find("ScopeButton").gameObject;

        interfataLeft = GameObject.Find("LeftInterface").gameObject;
        interfataRight = GameObject.Find("RightInterface").gameObject;
        // Only the left interface's x scale is stored; both sides are restored to it on all three
        // axes.
        interfataInitScaleX = interfataLeft.transform.localScale.x;
    }

    void FixedUpdate()
    {
        if (!player.GetComponent<PlayerControlScript>().gameDone && !player.GetComponent<PlayerControlScript>().gameOver && !player.GetComponent<PlayerControlScript>().gamePaused)
        {
            if (hasCinematic)
            {
                // In FixedUpdate, Time.deltaTime is the fixed step, so with smooth 3 and a 0.02 s
                // step each call covers 6% of the remaining gap: an easing that slows near the
                // target.
                transform.forward = Vector3.Lerp(transform.forward, cameraCinematicPos.forward, Time.deltaTime * smooth);
            }
            else if (cameraZoom == false)
            {
                if (fixedCam)
                {
                    transform.position = Vector3.Lerp(transform.position, standardPos.position, Time.deltaTime * smooth);
                    transform.forward = Vector3.Lerp(transform.forward, standardPos.forward, Time.deltaTime * smooth);
                    // LookAt runs after the forward lerp and replaces the rotation, so in fixed
                    // mode the camera ends each step pointing at cameraLookAt.
                    transform.LookAt(cameraLookAt);
                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, newPos.position, Time.deltaTime * smooth);
                    transform.rotation = Quaternion.Lerp(transform.rotation, newPos.rotation, Time.deltaTime * smooth);
                    transform.forward = Vector3.Lerp(transform.forward, newPos.forward, Time.deltaTime * smooth);
                }
                // Leaving zoom snaps the field of view back at once and resets the scope and
                // interface scales, so the zoomed state is not unwound gradually.
                camera.fieldOfView = initFiedlOfView;
                if (gunScope != null)
                {
                    gunScope.transform.localScale = new Vector3(gunScopeInitScale, gunScopeInitScale, gunScopeInitScale);
                    gunScope.SetActive(false);
                }
                interfataLeft.transform.localScale = new Vector3(interfataInitScaleX, interfataInitScaleX, interfataInitScaleX);
				interfataRight.transform.localScale = new Vector3(interfataInitScaleX, interfataInitScaleX, interfataInitScaleX);
				shootButton.SetActive(false);
				closeScopeButton.SetActive(false);
				
				// The scope and grenade buttons are only turned on while the player stands still;
				// while moving they keep whatever state they had. The scope button also needs
				// canThrowGrenade to be false.
				if(!player.GetComponent<PlayerControlScript>().moving){
		           	if(!player.GetComponent<ShootScript> ().canThrowGrenade){
						scopeButton.SetActive(true);
					}
					grenadeButton.SetActive(true);
				}
            }
            else
            {
				scopeButton.SetActive(false);
				grenadeButton.SetActive(false);
                transform.position = Vector3.Lerp(transform.position, cameraScopePosition, Time.deltaTime * smooth);

                // The field of view steps down only while the next step stays above
                // zoomFieldOfView; otherwise the final values are set. With the default speed
                // 10000 and a 0.02 s step, one step is 200 degrees, so 60 - 200 is not above 30
                // and the zoom completes on its first step.
                if (camera.fieldOfView - Time.deltaTime * zoomEffectSpeed > zoomFieldOfView)
                {
                    camera.fieldOfView -= Time.deltaTime * zoomEffectSpeed;
                    if (gunScope.transform.localScale.x - Time.deltaTime / zoomEffectSpeed > gunScopeFinalScale)
                    {
                        gunScope.transform.localScale = new Vector3(gunScope.transform.localScale.x - Time.deltaTime / zoomEffectSpeed * 2, gunScope.transform.localScale.y - Time.deltaTime / zoomEffectSpeed * 2, gunScope.transform.localScale.z - Time.deltaTime / zoomEffectSpeed * 2);
                    }
                    else
                    {
                        gunScope.transform.localScale = new Vector3(gunScopeFinalScale, gunScopeFinalScale, gunScopeFinalScale);
                    }

                    if (interfataLeft.transform.localScale.x - Time.deltaTime / zoomEffectSpeed > interfataFinalScaleX)
                    {
                        interfataLeft.transform.localScale = new Vector3(interfataLeft.transform.localScale.x - Time.deltaTime / zoomEffectSpeed * 2, interfataLeft.transform.localScale.y - Time.deltaTime / zoomEffectSpeed * 2, interfataLeft.transform.localScale.z - Time.deltaTime / zoomEffectSpeed * 2);
                        interfataRight.transform.localScale = new Vector3(interfataRight.transform.localScale.x - Time.deltaTime / zoomEffectSpeed * 2, interfataRight.transform.localScale.y - Time.deltaTime / zoomEffectSpeed * 2, interfataRight.transform.localScale.z - Time.deltaTime / zoomEffectSpeed * 2);
                    }
                    else
                    {
                        interfataLeft.transform.localScale = new Vector3(interfataFinalScaleX, interfataFinalScaleX, interfataFinalScaleX);
                        interfataRight.transform.localScale = new Vector3(interfataFinalScaleX, interfataFinalScaleX, interfataFinalScaleX);
                    }
                }
                else
                {
                    camera.fieldOfView = zoomFieldOfView;
                    gunScope.transform.localScale = new Vector3(gunScopeFinalScale, gunScopeFinalScale, gunScopeFinalScale);
                    interfataLeft.transform.localScale = new Vector3(interfataFinalScaleX, interfataFinalScaleX, interfataFinalScaleX);
					interfataRight.transform.localScale = new Vector3(interfataFinalScaleX, interfataFinalScaleX, interfataFinalScaleX);
					// The shoot and close-scope buttons appear only once the zoom has settled.
					shootButton.SetActive(true);
					closeScopeButton.SetActive(true);
                }
            }
        }
        else
        {
			shootButton.SetActive(false);
			closeScopeButton.SetActive(false);
			scopeButton.SetActive(false);
			grenadeButton.SetActive(false);
            if (gunScope != null)
            {
                gunScope.SetActive(false);
            }

            // Uses a literal 60 rather than initFiedlOfView, and eases only the height, toward
            // five units above newPos, keeping x and z.
            Camera.main.fieldOfView = 60;
            transform.LookAt(player.transform.position);
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, newPos.position.y + 5, transform.position.z), Time.deltaTime * smooth);
        }
    }
}
