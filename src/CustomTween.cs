/*
 * Wraps iTween so other scripts can start move, scale, rotate, fade and color tweens from plain
 * arguments. Each tween ignores time scale and reports completion by method name back to this
 * object. The object persists across scene loads and also acts as the scene loader: a caller
 * stores a scene name in sceneToLoad and starts a tween whose oncomplete is
 * LoadingAnimationComplete, and the load happens when that tween ends.
 */
using System.Collections;
using UnityEngine;

public class CustomTween : MonoBehaviour {

	public string sceneToLoad = string.Empty;
	public bool hasAds = false;
	public bool hasFullScreenAd = false;
	private GameObject adManager;

	/// <summary>
	/// Keeping this object alive across loads lets sceneToLoad and the completion callbacks survive
	/// the scene change they trigger.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
	}

	void Start () {
	}

	void Update() {
	}

	/// <summary>
	/// Builds one iTween argument table and dispatches on tweenType. An unknown name still starts a
	/// MoveTo with the same arguments but returns false, so the return value reports only whether
	/// the name was recognised.
	/// </summary>
	internal bool CustomTweenType(string tweenType = "MoveTo", GameObject objToTween = null, float customX = 1f, float customY = 1f, float customZ = 0.01f, float customTime =  1f, string easeType = "linear", bool isLocal = false , string OnCompleteMethod = "OnCompleteTween", float customTweenDelay = 0f, string customTweenName = "") {
		Hashtable pairs = new Hashtable();
		
		pairs.Add("x", customX);
		pairs.Add("y", customY);
		pairs.Add("z", customZ);
		pairs.Add("time", customTime);
		// With ignoretimescale set, the tween keeps running while Time.timeScale is 0, such as
		// during a pause.
		pairs.Add("ignoretimescale", true);
		pairs.Add("delay", customTweenDelay);
		pairs.Add("name", customTweenName);
		pairs.Add("easetype", easeType);
		pairs.Add("islocal", isLocal);
		pairs.Add("oncomplete", OnCompleteMethod);
		// iTween sends the oncomplete message to this object, not to the tweened one, so the named
		// method is looked up on this object.
		pairs.Add("oncompletetarget", gameObject);
		
		switch(tweenType){
			case "MoveTo":
				iTween.MoveTo(objToTween, pairs);
				return true;
			case "ScaleTo":
				iTween.ScaleTo(objToTween, pairs);
				return true;
			case "MoveFrom":
				iTween.MoveFrom(objToTween, pairs);
				return true;
			case "ScaleFrom":
				iTween.ScaleFrom(objToTween, pairs);
				return true;
			case "RotateTo":
				iTween.RotateTo(objToTween, pairs);
				return true;
			case "RotateFrom":
				iTween.RotateFrom(objToTween, pairs);
				return true;
			case "RotateBy":
				iTween.RotateBy(objToTween, pairs);
				return true;
			default:
				iTween.MoveTo(objToTween, pairs);
				return false;
		}
	}
	/// <summary>
	/// A single point is sent as a target position. Any other length, zero included, is sent as a
	/// path for iTween to follow point by point.
	/// </summary>
	internal void CustomMoveTo(Vector3[] customPath, GameObject objToTween = null, float customTime = 1f, string easeType = "linear",string OnCompleteMethod = "OnCompleteTween") {
		Hashtable pairs = new Hashtable();
		
		if (customPath.Length == 1) {
			pairs.Add("position", customPath[0]);
		} else {
			pairs.Add("path", customPath);
		}

		pairs.Add("time", customTime);
		pairs.Add("ignoretimescale", true);
		pairs.Add("easetype", easeType);
		pairs.Add("oncomplete", OnCompleteMethod);
		pairs.Add("oncompletetarget", gameObject);

		iTween.MoveTo(objToTween, pairs);
	}
	/// <summary>
	/// Unlike the other dispatchers, an unknown tweenType here starts nothing and returns false.
	/// </summary>
	internal bool CustomFadeType(string tweenType = "FadeTo", GameObject objToTween = null, float customAlpha = 1f, float customTime =  1f, string easeType = "linear" ,string OnCompleteMethod = "OnCompleteTween", float customTweenDelay = 0f, string customTweenName = "") { 
		Hashtable pairs = new Hashtable();
		
		pairs.Add("alpha", customAlpha);
		pairs.Add("time", customTime);
		pairs.Add("ignoretimescale", true);
		pairs.Add("delay", customTweenDelay);
		pairs.Add("name", customTweenName);
		pairs.Add("easetype", easeType);
		pairs.Add("oncomplete", OnCompleteMethod);
		pairs.Add("oncompletetarget", gameObject);
		switch(tweenType){
			case "FadeTo":
				iTween.FadeTo(objToTween, pairs);
				return true;
			case "FadeFrom":
				iTween.FadeFrom(objToTween, pairs);
				return true;
			default:
				return false;
		}
	}
	internal bool CustomColorTween(Color customColor, string tweenType = "ColorTo", GameObject objToTween = null,float customTime = 1f, string easeType = "linear" ,string OnCompleteMethod = "OnCompleteColorTween", string name = "") {		
		Hashtable pairs = new Hashtable();

		pairs.Add("color", customColor);
		pairs.Add("time", customTime);
		// Color tweens always start after a fixed 0.05 second delay, and no delay parameter is
		// offered.
		pairs.Add("delay", 0.05f);
		pairs.Add("ignoretimescale", true);
		pairs.Add("easetype", easeType);
		pairs.Add("oncomplete", OnCompleteMethod);
		pairs.Add("oncompletetarget", gameObject);
		pairs.Add("name", name);

		switch(tweenType){
			case "ColorTo":
				iTween.ColorTo(objToTween, pairs);
				return true;
			case "ColorFrom":
				iTween.ColorFrom(objToTween, pairs);
				return true;
			default:
				iTween.ColorTo(objToTween, pairs);
				return false;
		}
	}
	/// <summary>
	/// Default oncomplete receiver, so tweens that keep the default callback name end with no side
	/// effect.
	/// </summary>
	void OnCompleteTween() { 
	}
	/// <summary>
	/// Called by name when a tween that names it as oncomplete finishes, as the loading screens do.
	/// It then loads the scene whose name was stored in sceneToLoad beforehand.
	/// </summary>
	void LoadingAnimationComplete() { 
		if (hasAds) {
			adManager = GameObject.Find("AdvertisementManager").gameObject;
		}

		Application.LoadLevel(sceneToLoad);
	}
	void OnLevelWasLoaded(int iLevel) {
	}
	void OnApplicationPause(bool stare) {
	}
}
