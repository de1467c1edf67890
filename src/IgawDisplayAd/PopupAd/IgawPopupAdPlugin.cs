/*
 * Connects the pop-up ad to its Android implementation. PopupAdEventCallbackListener proxies the
 * Java common callback interface and relays load success, load failure and close to the C#
 * listener, skipping the call when the listener is null. PopupAdPlugin builds the Java pop-up
 * object with the current activity and that proxy, and showPopupAd forwards the spot key to it.
 */
using System;
using UnityEngine;

namespace IgawDisplayAd.PopupAd {
	internal class PopupAdEventCallbackListener : AndroidJavaProxy {
		private IgawDisplayAd.Common.IEventCallbackListener listener;
		
		public const string ANDROID_UNITY_COMMON_CALLBACK_CLASS_NAME = "com.igaworks.displayad.common.unity.IgawDisplayAdUnityCallbackListener";

		/// <summary>
		/// The base constructor receives the Java interface name; the Java object's callbacks are
		/// matched to the private methods below by name.
		/// </summary>
		internal PopupAdEventCallbackListener(IgawDisplayAd.Common.IEventCallbackListener listener): base(ANDROID_UNITY_COMMON_CALLBACK_CLASS_NAME)
		{
			this.listener = listener;
		}

		private void AdLoadSuccess()
		{
			if (listener != null) {
				listener.AdLoadSuccess ();
			}
		}

		private void AdLoadFailed(int errorCode, String errorMessage)
		{
			if (listener != null) {
				listener.AdLoadFailed(errorCode, errorMessage);
			}
		}

		private void AdClose()
		{
			if (listener != null) {
				listener.AdClose ();
			}
		}
	}
		

	internal class PopupAdPlugin {
		private AndroidJavaObject popupAd;

		public PopupAdPlugin (IgawDisplayAd.Common.IEventCallbackListener listener) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

			popupAd = new AndroidJavaObject ("com.igaworks.displayad.common.unity.IgawDisplayAdUnityPopupAd", activity, new PopupAdEventCallbackListener(listener));
		}

		public void showPopupAd (String spotkey) {
			popupAd.Call ("showPopupAd", spotkey);
		}
	}
}
