/*
 * Wraps an Android Java native-ad object and forwards each call to it by Java method name. The
 * constructor fetches Unity's current activity and passes it to the Java constructor, together
 * with a callback proxy built around the given listener. Every later method calls that stored
 * object, and the getters return the Java string result.
 */
using System;
using UnityEngine;

namespace IgawDisplayAd.NativeAd {
	internal class NativeAdPlugin {
		private AndroidJavaObject nativeAd;

		public NativeAdPlugin (INativeAdEventCallbackListener listener) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

			nativeAd = new AndroidJavaObject ("com.igaworks.displayad.nativead.unity.IgawNativeAdUnity", activity, new NativeAdEventCallbackListener(listener));
		}

		public void create(String spotkey) {
			nativeAd.Call ("create", spotkey);
		}

		public void loadAd() {
			nativeAd.Call ("loadAd");
		}

		public void destroyAd() {
			nativeAd.Call ("destroyAd");
		}

		public String getNativeAdContents() {
			String result = nativeAd.Call<String>("getNativeAdContents");
			return result;
		}

		public String getNativeAdImpressionURL() {
			String result = nativeAd.Call<String>("getNativeAdImpressionURL");
			return result;
		}

		public String getNativeAdClickURL() {
			String result = nativeAd.Call<String>("getNativeAdClickURL");
			return result;
		}

		public void impressionAction () {
			nativeAd.Call ("impressionAction");
		}

		public void clickAction () {
			nativeAd.Call ("clickAction");
		}
	}
}
