using System;
using UnityEngine;

public class AdvertisementManager : MonoBehaviour
{
	private void Start()
	{
		// The bar is a twentieth of the screen height, e.g. 1080 pixels gives 54; it is drawn 20
		// pixels above the bottom edge.
		this.barHeight = (float)(Screen.height / 20);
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

		bool flag = Application.internetReachability != NetworkReachability.NotReachable;
		if (flag)
		{
			// wifiActive is cleared again when the ad closes, so a later offline ad shows the
			// offline picture.
			this.wifiActive = true;
		}
		this.showFullScreenAdd = true;
		bool flag2 = this.blackBgRef != null;
		if (flag2)
		{
			this.blackBgRef.SetActive(true);
		}
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.MEDIUM_RECTANGLE, AdmobAd.AdLayout.BottomCenter);
	}

	private void Update()
	{
		bool flag = this.showFullScreenAdd;
		if (flag)
		{
			bool flag2 = !this.canBeClosed;
			if (flag2)
			{
				Camera.main.fieldOfView = 60f;
				// Near-zero rather than zero, so deltaTime still carries the real frame time that
				// the timer reads back.
				Time.timeScale = 0.0001f;
				bool flag3 = Time.deltaTime < 0.01f;
				if (flag3)
				{
					// Time.timeScale is 0.0001 here, so scaling deltaTime by 10000 brings it back
					// to roughly real seconds; frames with deltaTime of 0.01 or more add nothing,
					// so the bar only advances on short frames.
					this.currentTime += Time.deltaTime * 10000f;
				}
				// Fraction of loadingTime elapsed, e.g. 1.5 of 3 seconds gives 0.5; with
				// loadingTime at zero this divides by zero, and the next check passes on the first
				// counted frame.
				this.progress = this.currentTime / this.loadingTime;
				// Once the time is up, the timer stops and progress is clamped to 1 so the bar
				// never overshoots its width.
				bool flag4 = this.currentTime > this.loadingTime;
				if (flag4)
				{
					this.canBeClosed = true;
					this.progress = 1f;
					this.EnebleCloseButton();
				}
			}
			else
			{
				bool flag5 = Input.touchCount > 0;
				if (flag5)
				{
					Touch touch = Input.GetTouch(0);
					RaycastHit raycastHit;
					Ray ray = Camera.main.camera.ScreenPointToRay(touch.position);
					bool flag6 = Physics.Raycast(ray, out raycastHit);
					if (flag6)
					{
						bool flag7 = touch.phase == TouchPhase.Ended;
						if (flag7)
						{
							Debug.Log(raycastHit.collider.name);
							// The close hit is matched by collider name, so the 3D close object
							// must carry a collider named exactly "CloseButton".
							bool flag8 = raycastHit.collider.name == "CloseButton";
							if (flag8)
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
		// Resets every bit of full-screen state so the next ShowFullScreenAdd starts the timer
		// from zero; timeScale is restored last.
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
		Time.timeScale = 1f;
	}

	public static void CloseBannerAds()
	{
		AdmobAd.Instance().DestroyBannerAd();
	}

	public void ShowBannerAdd(AdmobAd.BannerAdType bannerType, AdmobAd.AdLayout position, int offsetX, int offsetY)
	{
		AdmobAd.Instance().LoadBannerAd(bannerType, position, new Vector2((float)offsetX, (float)offsetY), false);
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
		bool showGuiButtons = this.showGuiButtons;
		if (showGuiButtons)
		{
			bool flag = GUI.Button(new Rect(0f, 100f, this._buttonWidth, this._buttonHeight), "Show Full Screen Add");
			if (flag)
			{
				this.ShowFullScreenAdd();
			}
			bool flag2 = GUI.Button(new Rect(this._buttonWidth, 100f, this._buttonWidth, this._buttonHeight), "Show Banner Ads");
			if (flag2)
			{
				this.ShowBannerAdd(AdmobAd.BannerAdType.BANNER, AdmobAd.AdLayout.TopCenter, 0, 10);
			}
			bool flag3 = GUI.Button(new Rect(2f * this._buttonWidth, 100f, this._buttonWidth, this._buttonHeight), "Close ads");
			if (flag3)
			{
				AdvertisementManager.CloseBannerAds();
			}
			bool flag4 = GUI.Button(new Rect(0f, 200f, this._buttonWidth, this._buttonHeight), "Show Interstitial");
			if (flag4)
			{
				this.ShowInterstitialAdd();
			}
		}
		bool showFullScreenAdd = this.showFullScreenAdd;
		if (showFullScreenAdd)
		{
			// Scales the 300x250 offline picture by screen density against a 160 dpi baseline,
			// e.g. 320 dpi gives 600x500 pixels, centred on screen.
			float num = Screen.dpi / 160f;

			bool flag5 = !this.wifiActive;
			if (flag5)
			{
				Rect position = new Rect((float)(Screen.width / 2) - 150f * num, (float)(Screen.height / 2) - 125f * num, 300f * num, 250f * num);
				GUI.DrawTexture(position, this.NoInternetPicture);
				bool flag6 = Input.touchCount > 0;
				if (flag6)
				{
					bool flag7 = Input.GetTouch(0).phase == TouchPhase.Began;
					if (flag7)
					{
						bool flag8 = position.Contains(Input.GetTouch(0).position);
						if (flag8)
						{
							Debug.Log("CLICK");
						}
					}
				}
			}
			this.DrawProgress(new Vector2((float)(Screen.width / 2) - this.barWidth / 2f, (float)Screen.height - (20f + this.barHeight)), new Vector2(this.barWidth, this.barHeight), this.progress);
		}
	}

	private void DrawProgress(Vector2 location, Vector2 size, float progress)
	{
		GUI.DrawTexture(new Rect(location.x, location.y, size.x, size.y), this.progressBackground);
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
	/// The three top test buttons share the shorter screen side less 40 pixels.
	/// </summary>
	private float _buttonWidth = (float)(Mathf.Min(Screen.height, Screen.width) - 40) / 3f;

	private float _buttonHeight = 60f;

	private bool wifiActive;

	public bool preloaderAdShown;
}
