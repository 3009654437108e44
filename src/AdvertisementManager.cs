/*
 * Runs a timed full-screen ad screen and simple banner and interstitial calls, and keeps itself
 * alive across scene loads. ShowFullScreenAdd turns on the background, records whether the network
 * is reachable and requests a medium-rectangle banner. Update then nearly freezes game time and
 * counts real seconds until loadingTime, then shows the close button. A touch that ends on the
 * close collider calls CloseFullScreenAds, which undoes every step. OnGUI draws the progress bar,
 * the offline picture and optional test buttons from the shared state.
 */
using System;
using UnityEngine;

public class AdvertisementManager : MonoBehaviour
{
	private void Start()
	{
		// Integer division, so an 800-pixel-high screen gives a 40-pixel bar.
		this.barHeight = Screen.height / 20;
		if (GameObject.Find("BlackBg"))
		{
			this.blackBgRef = GameObject.Find("BlackBg");
			this.blackBgRef.SetActive(false);
		}
		if (GameObject.Find("CloseBtn"))
		{
			this.closeButtonRef = GameObject.Find("CloseBtn");
			this.closeButtonRef.SetActive(false);
		}
		UnityEngine.Object.DontDestroyOnLoad (this.gameObject);

	}

	public void ShowFullScreenAdd()
	{

		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// wifiActive is cleared again when the ad closes, so a later offline ad shows the
			// offline picture.
			this.wifiActive = true;
		}
		this.showFullScreenAdd = true;
		if (this.blackBgRef != null)
		{
			this.blackBgRef.SetActive(true);
		}
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.MEDIUM_RECTANGLE, AdmobAd.AdLayout.BottomCenter);
	}

	private void Update()
	{
		if (this.showFullScreenAdd)
		{
			if (!this.canBeClosed)
			{
				Camera.main.fieldOfView = 60f;
				// Game time is slowed rather than stopped, so deltaTime still advances and can be
				// scaled back to real time below.
				Time.timeScale = 0.0001f;
				// Frames where deltaTime is still unscaled are skipped; a 0.016 s frame would
				// otherwise add 160 s at once.
				if (Time.deltaTime < 0.01f)
				{
					// Multiplying by 10000 undoes the 0.0001 time scale, e.g. 0.0000016 becomes
					// 0.016 real seconds.
					this.currentTime += Time.deltaTime * 10000f;
				}
				// With loadingTime 5, progress is 0.5 after about 2.5 real seconds.
				this.progress = this.currentTime / this.loadingTime;
				if (this.currentTime > this.loadingTime)
				{
					this.canBeClosed = true;
					this.progress = 1f;
					this.EnebleCloseButton();
				}
			}
			else
			{
				if (Input.touchCount > 0)
				{
					Touch touch = Input.GetTouch(0);
					RaycastHit raycastHit;
					Ray ray = Camera.main.camera.ScreenPointToRay(touch.position);
					if (Physics.Raycast(ray, out raycastHit))
					{
						if (touch.phase == TouchPhase.Ended)
						{
							Debug.Log(raycastHit.collider.name);
							// Only a touch that ends on a collider with exactly this name closes
							// the screen.
							if (raycastHit.collider.name == "CloseButton")
							{
								Debug.Log("close");
								this.CloseFullScreenAds();
							}
						}
					}
				}
			}
		}
	}

	private void CloseFullScreenAds()
	{
		this.canBeClosed = false;
		this.showFullScreenAdd = false;
		// Both objects are optional, as in Start and ShowFullScreenAdd.
		if (this.blackBgRef != null)
		{
			this.blackBgRef.SetActive(false);
		}
		if (this.closeButtonRef != null)
		{
			this.closeButtonRef.SetActive(false);
		}
		this.wifiActive = false;
		this.currentTime = 0f;
		this.progress = 0f;
		AdmobAd.Instance().DestroyBannerAd();
		// Restores normal speed after the slowdown set in Update.
		Time.timeScale = 1f;
	}

	public static void CloseBannerAds()
	{
		// Destroys the banner only; full-screen state and time scale are left as they are.
		AdmobAd.Instance().DestroyBannerAd();
	}

	public void ShowBannerAdd(AdmobAd.BannerAdType bannerType, AdmobAd.AdLayout position, int offsetX, int offsetY)
	{
		AdmobAd.Instance().LoadBannerAd(bannerType, position, new Vector2(offsetX, offsetY), false);
	}

	private void EnebleCloseButton()
	{
		if (this.closeButtonRef != null)
		{
			this.closeButtonRef.SetActive(true);
		}
	}

	public void ShowInterstitialAdd()
	{
		AdmobAd.Instance().LoadInterstitialAd(false);
	}

	private void OnGUI()
	{
		if (this.showGuiButtons)
		{
			if (GUI.Button(new Rect(0f, 100f, this._buttonWidth, this._buttonHeight), "Show Full Screen Add"))
			{
				this.ShowFullScreenAdd();
			}
			if (GUI.Button(new Rect(this._buttonWidth, 100f, this._buttonWidth, this._buttonHeight), "Show Banner Ads"))
			{
				this.ShowBannerAdd(AdmobAd.BannerAdType.BANNER, AdmobAd.AdLayout.TopCenter, 0, 10);
			}
			if (GUI.Button(new Rect(2f * this._buttonWidth, 100f, this._buttonWidth, this._buttonHeight), "Close ads"))
			{
				AdvertisementManager.CloseBannerAds();
			}
			if (GUI.Button(new Rect(0f, 200f, this._buttonWidth, this._buttonHeight), "Show Interstitial"))
			{
				this.ShowInterstitialAdd();
			}
		}
		if (this.showFullScreenAdd)
		{
			// At 320 dpi the scale is 2, so the 300 by 250 box becomes 600 by 500, still centred.
			float densityScale = Screen.dpi / 160f;

			if (!this.wifiActive)
			{
				Rect position = new Rect(Screen.width / 2 - 150f * densityScale, Screen.height / 2 - 125f * densityScale, 300f * densityScale, 250f * densityScale);
				GUI.DrawTexture(position, this.NoInternetPicture);
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						if (position.Contains(Input.GetTouch(0).position))
						{
							Debug.Log("CLICK");
						}
					}
				}
			}
			// Centres the bar horizontally, 20 pixels above the bottom edge; its height is
			// barHeight from Start.
			this.DrawProgress(new Vector2(Screen.width / 2 - this.barWidth / 2f, Screen.height - (20f + this.barHeight)), new Vector2(this.barWidth, this.barHeight), this.progress);
		}
	}

	private void DrawProgress(Vector2 location, Vector2 size, float progress)
	{
		GUI.DrawTexture(new Rect(location.x, location.y, size.x, size.y), this.progressBackground);
		// The foreground width grows with progress from 0 to 1 over the fixed background.
		GUI.DrawTexture(new Rect(location.x, location.y, size.x * progress, size.y), this.progressForground);
	}

	public Texture2D progressBackground;

	public Texture2D progressForground;

	public Texture2D NoInternetPicture;

	public float loadingTime;

	public bool showGuiButtons = true;

	private string deviceType;

	private bool canBeClosed;

	private float currentTime;

	private GameObject blackBgRef;

	private GameObject closeButtonRef;

	public bool showFullScreenAdd;

	private float barWidth = 420f;

	private float progress;

	private float barHeight;

	public string AndroidOfflineLink = "market://search?q=pub:Sample+Studio";

	public string iOSOfflineLink = "https://itunes.apple.com/us/artist/sample-studio/id000000000";

	public string WindowsPhoneOfflineLink = "http://www.windowsphone.com/en-us/search?q=samplestudio";

	/// <summary>
	/// Read once when the component is created: an 800 by 480 screen gives (480 - 40) / 3, about
	/// 146.7 pixels.
	/// </summary>
	private float _buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40) / 3f;

	private float _buttonHeight = 60f;

	private bool wifiActive;

	public bool preloaderAdShown;
}
