/*
 * A Unity test screen that builds one instance of each display ad type, wires its events to
 * handlers, and offers a button for each action. Awake initializes the bootstrap and keeps the
 * object across scene loads. Start then initializes the plugin and calls makeTestView, so every ad
 * object exists before OnGUI's buttons act on it. Results from the interstitial, pop-up, one-spot
 * and video events are written into m_msg, which OnGUI draws as a label. Pausing the app pauses
 * the banner and resuming restarts it, Escape requests the ending ad, and OnDestroy unsubscribes
 * handlers and releases native resources.
 */
using System;
using UnityEngine;

public class IgawDASampleScene : MonoBehaviour
{
	/// <summary>
	/// Ad instances are created once in makeTestView and stay null until then, which the null
	/// checks in OnGUI, OnApplicationPause and OnDestroy guard against.
	/// </summary>
	IgawDisplayAd.Banner.Banner bannerAd;
	IgawDisplayAd.Interstitial.Interstitial interstitialAd;
	IgawDisplayAd.PopupAd.PopupAd popupAd;
	IgawDisplayAd.NativeAd.NativeAd nativeAd;
	IgawDisplayAd.OneSpot.OneSpotAd oneSpotAd;
	
	/// <summary>
	/// The button areas form a two-column grid of 200x200 cells at x 110 and 420, with rows at y
	/// 10, 320 and 630. For example, 110+200=310, which leaves a 110 px gap before the next column
	/// at 420.
	/// </summary>
	Rect rectangle_1 = new Rect(110, 10, 200, 200);
	Rect rectangle_2 = new Rect(420, 10, 200, 200);
	Rect rectangle_3 = new Rect(110, 320, 200, 200);
	Rect rectangle_4 = new Rect(420, 320, 200, 200);
	Rect rectangle_5 = new Rect(110, 630, 200, 200);
	Rect rectangle_6 = new Rect(420, 630, 200, 200);

	/// <summary>
	/// Each ad constructor receives its own spot key; the ending ad's key is passed to showEndingAd
	/// on each Escape press instead.
	/// </summary>
	private string BANNER_SPOTKEY = "YOUR_BANNER_SPOTKEY";
	private string INTERSTITIAL_SPOTKEY = "YOUR_INTERSTITIAL_SPOTKEY";
	private string POPUP_SPOTKEY = "YOUR_POPUP_SPOTKEY";
	private string ENDING_SPOTKEY = "YOUR_ENDING_SPOTKEY";
	private string NATIVE_SPOTKEY = "YOUR_NATIVE_SPOTKEY";
	private string ONESPOT_SPOTKEY = "YOUR_ONESPOT_SPOTKEY";

	/// <summary>
	/// Holds the last event message; the callbacks overwrite it and OnGUI draws it. It is empty
	/// until the first event arrives.
	/// </summary>
	private string m_msg = String.Empty;
	
	private void Awake ()
	{
		// The bootstrap is initialized in Awake, before Start initializes the display ad plugin.
		// DontDestroyOnLoad keeps this object, with its ad instances and subscriptions, alive
		// across scene changes.
		IGAWBootstrap.Instance.Init ();
		DontDestroyOnLoad(this.transform.gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		IgawDisplayAd.IgawDisplayAdPlugin.init ();
		makeTestView ();
	}
	
	private void OnDisable ()
	{
	}
	
	private void makeTestView() {
		// Each ad is built only while its field is null, so a second call to makeTestView neither
		// creates duplicates nor subscribes handlers twice.
		if (bannerAd == null) {
			bannerAd = new IgawDisplayAd.Banner.Banner (BANNER_SPOTKEY, IgawDisplayAd.Banner.Banner.GRAVITY_BOTTOM);
			// The refresh interval is set on the plugin as a whole rather than on this banner
			// instance, and 30 is passed through unchanged.
			IgawDisplayAd.IgawDisplayAdPlugin.setRefreshTime(30);

			bannerAd.OnBannerAdReceiveSuccess += OnBannerAdReceiveSuccess;
			bannerAd.OnBannerAdReceiveFailed += OnBannerAdReceiveFailed;
		}
		
		if (interstitialAd == null) {
			interstitialAd = new IgawDisplayAd.Interstitial.Interstitial(INTERSTITIAL_SPOTKEY);
			interstitialAd.OnInterstitialReceiveSuccess += OnInterstitialReceiveSuccess;
			interstitialAd.OnInterstitialReceiveFailed += OnInterstitialReceiveFailed;
			interstitialAd.OnInterstitialClosed += OnInterstitialClosed;
		}

		if (popupAd == null) {
			popupAd = new IgawDisplayAd.PopupAd.PopupAd (POPUP_SPOTKEY);
			popupAd.OnPopupAdReceiveSuccess += OnPopupAdReceiveSuccess;
			popupAd.OnPopupAdReceiveFailed += OnPopupAdReceiveFailed;
			popupAd.OnPopupAdClosed += OnPopupAdClosed;
		}

		if (nativeAd == null) {
			nativeAd = new IgawDisplayAd.NativeAd.NativeAd (NATIVE_SPOTKEY);
			nativeAd.OnNativeAdRequestSucceeded += OnNativeAdRequestSucceeded;
			nativeAd.OnNativeAdRequestFailed += OnNativeAdRequestFailed;
		}

		if (oneSpotAd == null) {
			oneSpotAd = new IgawDisplayAd.OneSpot.OneSpotAd (ONESPOT_SPOTKEY);
			oneSpotAd.OnOneSpotAdReceiveSuccess += OnOnespotAdReceiveSuccess;
			oneSpotAd.OnOneSpotAdReceiveFailed += OnOneSpotAdReceiveFailed;
			oneSpotAd.OnOneSpotAdClosed += OnOneSpotAdClosed;
			oneSpotAd.OnVideoComplete += OnVideoComplete;
		}
		
		// The ending-ad callbacks are plain assignments to static plugin members, so each
		// assignment replaces the previous listener instead of adding to it.
		IgawDisplayAd.IgawDisplayAdPlugin.OnBtnClickListener = mOnBtnClickListener;
		IgawDisplayAd.IgawDisplayAdPlugin.OnEndingAdFailedToShow = mOnEndingAdFailedToShow;
		IgawDisplayAd.IgawDisplayAdPlugin.OnEndingAdShowed = mOnEndingAdShowed;
	}
	
	/// <summary>
	/// GUI.Button returns true only on the event that completes a click, so each action fires once
	/// per click even though OnGUI runs several times per frame.
	/// </summary>
	void OnGUI()
	{
		
		if(GUI.Button(rectangle_1, "showBanner"))
		{
			if(bannerAd != null) {
				bannerAd.startBannerAd();
			}
		}
		
		if(GUI.Button(rectangle_2, "showInterstitial"))
		{
			if(interstitialAd != null) {
				interstitialAd.showInterstitialAd();
			}
			bannerAd.setVisibility(true);
		}
		
		if(GUI.Button(rectangle_3, "showPopupAd"))
		{
			if(popupAd != null) {
				popupAd.showPopupAd();
			}
		}

		if(GUI.Button(rectangle_4, "showOneSpotAd"))
		{
			if(oneSpotAd != null) {
				oneSpotAd.showOneSpotAd();
			}
		}

		// loadAd requests content; a success raises OnNativeAdRequestSucceeded, which reports the
		// impression. ClickNativeAd then forwards a click on that loaded ad.
		if(GUI.Button(rectangle_5, "LoadNativeAd"))
		{
			if(nativeAd != null) {
				nativeAd.loadAd();
			}
		}
		
		if(GUI.Button(rectangle_6, "ClickNativeAd"))
		{
			if(nativeAd != null) {
				nativeAd.clickAction();
			}
		}

		// The label is drawn after the buttons in a 700x500 area from the top-left corner, so the
		// text overlaps the first rows of buttons.
		GUI.Label (new Rect (0, 0, 700, 500), m_msg);
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		
		// pauseStatus is true when the app goes to the background, which pauses the banner. It is
		// false on resume, which restarts the banner with the same call the showBanner button
		// uses.
		if (pauseStatus)
		{
			if (bannerAd!= null) bannerAd.pauseBannerAd();
		}
		else
		{
			if (bannerAd != null) bannerAd.startBannerAd();
		}
	}
	
	void Update()
	{
		// GetKeyDown is true only on the frame the key goes down, so holding Escape (the Android
		// back key in Unity) requests the ending ad once.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			IgawDisplayAd.IgawDisplayAdPlugin.showEndingAd(ENDING_SPOTKEY);
		}
	}
	
	/// <summary>
	/// Handlers are removed before the banner is stopped and the native ad destroyed, so these ad
	/// objects no longer reference this component. The plugin-wide destroy runs last, after the
	/// per-ad cleanup.
	/// </summary>
	private void OnDestroy(){
		if(bannerAd != null) {
			bannerAd.OnBannerAdReceiveSuccess -= OnBannerAdReceiveSuccess;
			bannerAd.OnBannerAdReceiveFailed -= OnBannerAdReceiveFailed;
			
			bannerAd.stopBannerAd();
		}
		
		if(interstitialAd != null) {
			interstitialAd.OnInterstitialReceiveSuccess -= OnInterstitialReceiveSuccess;
			interstitialAd.OnInterstitialReceiveFailed -= OnInterstitialReceiveFailed;
			interstitialAd.OnInterstitialClosed -= OnInterstitialClosed;
		}

		if(popupAd != null) {
			popupAd.OnPopupAdReceiveSuccess -= OnPopupAdReceiveSuccess;
			popupAd.OnPopupAdReceiveFailed -= OnPopupAdReceiveFailed;
			popupAd.OnPopupAdClosed -= OnPopupAdClosed;
		}

		if(nativeAd != null) {
			nativeAd.OnNativeAdRequestSucceeded -= OnNativeAdRequestSucceeded;
			nativeAd.OnNativeAdRequestFailed -= OnNativeAdRequestFailed;

			nativeAd.destroyAd();
		}

		IgawDisplayAd.IgawDisplayAdPlugin.destroy ();
	}

	//--------- Banner Event Callback ------------
	public void OnBannerAdReceiveSuccess (object sender, EventArgs args) {

	}
	
	public void OnBannerAdReceiveFailed (object sender, IgawDisplayAd.Common.ErrorResult errorResult) {

	}

	
	//--------- Interstitial Event Callback ------------
	public void OnInterstitialReceiveSuccess (object sender, EventArgs args) {
		m_msg = "OnInterstitialReceiveSuccess event received.";
	}
	
	public void OnInterstitialReceiveFailed (object sender, IgawDisplayAd.Common.ErrorResult errorResult) {
		m_msg = KString.Format ("OnInterstitialReceiveFailed event received. > errorCode : {0}, erroMessage : {1}", errorResult.errorCode, errorResult.errorMessage);
	}
	
	public void OnInterstitialClosed(object sender, EventArgs args) {
		m_msg = "OnInterstitialClosed event received.";
	}

	
	//--------- Pop-up Event Callback ------------
	public void OnPopupAdReceiveSuccess(object sender, EventArgs args) {
		m_msg = "OnPopupAdReceiveSuccess event received.";
	}
	
	public void OnPopupAdReceiveFailed(object sender, IgawDisplayAd.Common.ErrorResult errorResult) {
		// errorResult is the object PopupAd builds from the native error code and message.
		m_msg = KString.Format ("OnPopupAdReceiveFailed event received. > errorCode : {0}, erroMessage : {1}", errorResult.errorCode, errorResult.errorMessage);
	}
	
	public void OnPopupAdClosed(object sender, EventArgs args) {
		m_msg = "OnPopupAdClosed event received.";
	}

	//--------- Onespot Event Callback ------------
	public void OnOnespotAdReceiveSuccess(object sender, EventArgs args) {
		m_msg = "OnOnespotAdReceiveSuccess event received.";
	}
	
	public void OnOneSpotAdReceiveFailed(object sender, IgawDisplayAd.Common.ErrorResult errorResult) {
		m_msg = KString.Format ("OnOneSpotAdReceiveFailed event received. > errorCode : {0}, erroMessage : {1}", errorResult.errorCode, errorResult.errorMessage);
	}
	
	public void OnOneSpotAdClosed(object sender, EventArgs args) {

	}

	public void OnVideoComplete(object sender, EventArgs args) {
		m_msg = "OnVideoComplete event received.";
	}
	
	//--------- Ending Ad Event Callback ------------
	public void mOnBtnClickListener(bool finish) {

	}

	public void mOnEndingAdShowed() {

	}

	public void mOnEndingAdFailedToShow() {

	}

	//--------- Native Ad Event Callback ------------
	public void OnNativeAdRequestSucceeded(object sender, IgawDisplayAd.NativeAd.NativeAdModel nativeModel) {
		// The impression is reported as soon as the request succeeds, through the same nativeAd
		// instance that raised the event; nativeModel is not read.
		if (nativeAd != null) {
			nativeAd.impressionAction ();
		}
	}
		
	public void OnNativeAdRequestFailed(object sender, IgawDisplayAd.Common.ErrorResult errorResult) {

	}
}
