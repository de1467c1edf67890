// Plain stand-in for the IGAWorks display-ad SDK's callback interfaces and error result, which the
// game's copies of the SDK's ad wrappers (src/IgawDisplayAd) implement and raise.
using System;

namespace IgawDisplayAd.Common
{
	public interface IEventCallbackListener
	{
		void AdLoadSuccess();
		void AdLoadFailed(int errorCode, string errorMessage);
		void AdClose();
	}

	public class ErrorResult : EventArgs
	{
		public int errorCode;
		public string errorMessage;
	}
}

namespace IgawDisplayAd.OneSpot
{
	public interface IOneSpotEventCallbackListener
	{
		void AdLoadSuccess();
		void AdLoadFailed(int errorCode, string errorMessage);
		void AdClose();
		void VideoComplete();
	}
}
