using System;
using UnityEngine;

namespace IgawDisplayAd.OneSpot {
	/// <summary>
	/// An AndroidJavaProxy for a Java callback interface: the Java side invokes these methods by
	/// name, and each one relays the call to the C# listener.
	/// </summary>
	internal class OneSpotAdEventCallbackListener : AndroidJavaProxy {
		private IOneSpotEventCallbackListener listener;
		public const string ANDROID_UNITY_COMMON_ONESPOT_CALLBACK_CLASS_NAME = "com.igaworks.displayad.common.unity.IgawDisplayAdUnityOneSpotCallbackListener";

		internal OneSpotAdEventCallbackListener(IOneSpotEventCallbackListener listener): base(ANDROID_UNITY_COMMON_ONESPOT_CALLBACK_CLASS_NAME)
		{
			this.listener = listener;
		}
			
		private void AdLoadSuccess()
		{
			// With a null listener, each callback does nothing instead of throwing.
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

		private void VideoComplete()
		{
			if (listener != null) {
				listener.VideoComplete ();
			}
		}
	}
		

	internal class OneSpotAdPlugin {
		private AndroidJavaObject oneSpotAd;

		/// <summary>
		/// The Java one-spot object is created with the current activity and the proxy, so native
		/// events flow back to the listener given here.
		/// </summary>
		public OneSpotAdPlugin (IOneSpotEventCallbackListener listener) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

			oneSpotAd = new AndroidJavaObject ("com.igaworks.displayad.common.unity.IgawDisplayAdUnityOneSpot", activity, new OneSpotAdEventCallbackListener(listener));
		}

		public void showOneSpotAd (String spotKey) {
			oneSpotAd.Call ("showOneSpotAd", spotKey);
		}
	}
}
