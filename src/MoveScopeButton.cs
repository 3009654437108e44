using UnityEngine;

/// <summary>
/// Turns the main camera with mouse movement on the axes chosen by axes.
/// </summary>
public class MoveScopeButton : MonoBehaviour {
	
	bool wasHit;
	Vector2 touchDeltaPosition;
	float differenceX;
	float differenceY;
	Transform scope;
	Vector3 scopePos;
	Vector2 buttonPosition;
	public bool moving;
	GameObject player;
	
	public float scopeMoveRangeX = 2;
	public float scopeMoveRangeY = 2;
	
	public float moveSpeed = .2f;
	float moveTimer;
	float moveTimerMax = .5f;
	
	//Mouse rotation
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 0.0001f;
	public float sensitivityY = 0.0001f;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	
	float rotationY = 0F;
	
	float senzAxes = 5;
	
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	void Start () {
		scope = transform.parent.transform;

		scopePos = scope.localPosition;
		player = GameObject.Find("Player").gameObject;
	}
	
	void Update () {
		
		//Mouse Movement
		if(axes == RotationAxes.MouseXAndY)
		{
			// Sensitivity is divided by senzAxes (5), so with the default 0.0001 a unit of mouse
			// movement turns the camera by 0.00002 degrees.
			float rotationX = Camera.main.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX/senzAxes;
			
			// Moving the mouse up lowers the x angle, which tilts the camera up. Euler angles are
			// read back as 0–360, and minimumY and maximumY are not applied here.
			rotationY = Camera.main.transform.localEulerAngles.x - Input.GetAxis("Mouse Y") * sensitivityY/senzAxes;

			
			Camera.main.transform.localEulerAngles = new Vector3(rotationY, rotationX, 0);
			
			Debug.Log(rotationX);
		}
		else if (axes == RotationAxes.MouseX)
		{
			float rotationX = Camera.main.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX/senzAxes;
			
			Camera.main.transform.localEulerAngles = new Vector3(Camera.main.transform.localEulerAngles.x, rotationX, 0);
			
			Debug.Log(rotationX);
		}
		else
		{
			rotationY = Camera.main.transform.localEulerAngles.x - Input.GetAxis("Mouse Y") * sensitivityY/senzAxes;
				
			Camera.main.transform.localEulerAngles = new Vector3(rotationY, Camera.main.transform.localEulerAngles.y, 0);
		}
	}
	
	void moveScope(){
		//Si la posicion del boton ha cambiado se mueve
		if(buttonPosition.x != touchDeltaPosition.x || buttonPosition.y != touchDeltaPosition.y){
			
			//Calculamos la diferencia que hay entre la posicion del boton y la del toque
			differenceX = buttonPosition.x - touchDeltaPosition.x;
			differenceY = buttonPosition.y - touchDeltaPosition.y;
			scope = transform.parent.transform;
			// The movement scales with both the touch delta and the offset from it, divided by
			// 50000 to keep steps small.
			scope.Translate(new Vector3 ((touchDeltaPosition.x/50000) * moveSpeed * differenceX, (touchDeltaPosition.y/50000) * moveSpeed * differenceY, 0));
		}
		
		//Se mueve puntero de direccion de camara
		Camera.main.transform.LookAt(scope.position);

		// The scope is put back at its start position once the camera has been aimed at it, so it
		// never drifts.
		scope.localPosition = scopePos;
		
		//Como ha sido tocado y se ha desbloqueado la cámara se finaliza el rastreo del toque
		wasHit = false;
		moving = true;
	}
}
