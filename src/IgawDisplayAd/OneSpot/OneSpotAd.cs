/*
 * The public one-spot ad object stores its spot key, creates the plugin with itself as the
 * callback listener, and turns listener calls into C# events. showOneSpotAd hands the stored key
 * to the plugin. Load success, load failure, close and video completion each raise their own event
 * with this instance as sender.
 */
using System;
namespace IgawDisplayAd.OneSpot {
	public class OneSpotAd : IOneSpotEventCallbackListener {
		private OneSpotAdPlugin oneSpotPlugin;
		private string spotKey;
		
		#region callbacks
		/// <summary>
		/// Each event starts with an empty delegate, so raising it works even when nothing is
		/// subscribed.
		/// </summary>
		public event EventHandler<EventArgs> OnOneSpotAdReceiveSuccess = delegate{};
		public event EventHandler<IgawDisplayAd.Common.ErrorResult> OnOneSpotAdReceiveFailed = delegate{};
		public event EventHandler<EventArgs> OnOneSpotAdClosed = delegate{};
		public event EventHandler<EventArgs> OnVideoComplete = delegate{};
		#endregion
		
		#region OneSpotAd public instance method
		public OneSpotAd(string spotKey){
			this.spotKey = spotKey;
			// The plugin is built in the constructor, so the Java object exists as soon as a
			// OneSpotAd does.
			oneSpotPlugin = new OneSpotAdPlugin(this);
		}
		
		#region OneSpotAd public instance method: showOneSpotAd
		public void showOneSpotAd(){
			oneSpotPlugin.showOneSpotAd(spotKey);
		}
		#endregion
		
		#endregion
		
		#region OneSpotAd private instance method

		void IOneSpotEventCallbackListener.AdLoadSuccess() {
			if(this.OnOneSpotAdReceiveSuccess != null) {
				this.OnOneSpotAdReceiveSuccess(this, EventArgs.Empty);
			}
		}
		
		void IOneSpotEventCallbackListener.AdLoadFailed(System.Int32 errorCode, System.String errorMessage) {
			if(this.OnOneSpotAdReceiveFailed != null) {
				// A new ErrorResult is built for each failure, with the code and message from the
				// native callback copied in unchanged.
				IgawDisplayAd.Common.ErrorResult errorResult = new IgawDisplayAd.Common.ErrorResult();
				errorResult.errorCode = errorCode;
				errorResult.errorMessage = errorMessage;
				
				this.OnOneSpotAdReceiveFailed(this, errorResult);
			}
		}
		
		void IOneSpotEventCallbackListener.AdClose() {
			if (this.OnOneSpotAdClosed != null) {
				this.OnOneSpotAdClosed(this, EventArgs.Empty);
			}
		}

		void IOneSpotEventCallbackListener.VideoComplete() {
			if (this.OnVideoComplete != null){
				this.OnVideoComplete(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
