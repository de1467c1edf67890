// Plain stand-in for the IGAWorks display-ad SDK's plugin entry, banner, interstitial and native
// ads: no ad is ever shown or loaded; each call only logs.
using System;
using UnityEngine;

namespace IgawDisplayAd
{
	public static class IgawDisplayAdPlugin
	{
		public static Action<bool> OnBtnClickListener;
		public static Action OnEndingAdShowed;
		public static Action OnEndingAdFailedToShow;

		public static void init()
		{
			Debug.Log("IgawDisplayAdPlugin.init");
		}

		public static void setRefreshTime(int seconds)
		{
			Debug.Log("IgawDisplayAdPlugin.setRefreshTime " + seconds);
		}

		public static void showEndingAd(string spotKey)
		{
			Debug.Log("IgawDisplayAdPlugin.showEndingAd " + spotKey);
		}

		public static void destroy()
		{
			Debug.Log("IgawDisplayAdPlugin.destroy");
		}
	}
}

namespace IgawDisplayAd.Banner
{
	public class Banner
	{
		public const int GRAVITY_BOTTOM = 80;

		/// <summary>
		/// Nothing in this stub raises these events, so a handler added here never runs; the SDK
		/// raises them when a banner request succeeds or fails.
		/// </summary>
		public event EventHandler<EventArgs> OnBannerAdReceiveSuccess = delegate {};
		public event EventHandler<IgawDisplayAd.Common.ErrorResult> OnBannerAdReceiveFailed = delegate {};

		private string m_spotKey;

		/// <summary>
		/// The gravity argument is dropped here, while the SDK uses it to place the banner on
		/// screen.
		/// </summary>
		public Banner(string spotKey, int gravity)
		{
			m_spotKey = spotKey;
		}

		public void startBannerAd()
		{
			Debug.Log("Banner.startBannerAd " + m_spotKey);
		}

		public void pauseBannerAd()
		{
			Debug.Log("Banner.pauseBannerAd " + m_spotKey);
		}

		public void stopBannerAd()
		{
			Debug.Log("Banner.stopBannerAd " + m_spotKey);
		}

		public void setVisibility(bool visible)
		{
			Debug.Log("Banner.setVisibility " + visible);
		}
	}
}

namespace IgawDisplayAd.Interstitial
{
	public class Interstitial
	{
		public event EventHandler<EventArgs> OnInterstitialReceiveSuccess = delegate {};
		public event EventHandler<IgawDisplayAd.Common.ErrorResult> OnInterstitialReceiveFailed = delegate {};
		public event EventHandler<EventArgs> OnInterstitialClosed = delegate {};

		private string m_spotKey;

		public Interstitial(string spotKey)
		{
			m_spotKey = spotKey;
		}

		public void showInterstitialAd()
		{
			Debug.Log("Interstitial.showInterstitialAd " + m_spotKey);
		}
	}
}

namespace IgawDisplayAd.NativeAd
{
	public interface INativeAdEventCallbackListener
	{
	}

	// The Java callback proxy the game's NativeAdPlugin hands to the SDK.
	public class NativeAdEventCallbackListener : AndroidJavaProxy
	{
		private INativeAdEventCallbackListener m_listener;

		public NativeAdEventCallbackListener(INativeAdEventCallbackListener listener) : base(typeof(INativeAdEventCallbackListener).FullName)
		{
			m_listener = listener;
		}
	}

	public class NativeAdModel : EventArgs
	{
	}

	public class NativeAd
	{
		public event EventHandler<NativeAdModel> OnNativeAdRequestSucceeded = delegate {};
		public event EventHandler<IgawDisplayAd.Common.ErrorResult> OnNativeAdRequestFailed = delegate {};

		private string m_spotKey;

		public NativeAd(string spotKey)
		{
			m_spotKey = spotKey;
		}

		public void loadAd()
		{
			Debug.Log("NativeAd.loadAd " + m_spotKey);
		}

		public void impressionAction()
		{
			Debug.Log("NativeAd.impressionAction " + m_spotKey);
		}

		public void clickAction()
		{
			Debug.Log("NativeAd.clickAction " + m_spotKey);
		}

		public void destroyAd()
		{
			Debug.Log("NativeAd.destroyAd " + m_spotKey);
		}
	}
}
