/*
 * The public pop-up ad's constructor keeps the spot key and builds a PopupAdPlugin with this
 * object as the listener, so native callbacks return through the explicit interface methods below.
 * Those methods raise OnPopupAdReceiveSuccess, OnPopupAdReceiveFailed with a new ErrorResult, or
 * OnPopupAdClosed, each with this instance as sender.
 */
using System;

namespace IgawDisplayAd.PopupAd {
	public class PopupAd : IgawDisplayAd.Common.IEventCallbackListener {
		private PopupAdPlugin popupAdPlugin;
		private string spotKey;
		
		#region callbacks
		public event EventHandler<EventArgs> OnPopupAdReceiveSuccess = delegate{};
		public event EventHandler<IgawDisplayAd.Common.ErrorResult> OnPopupAdReceiveFailed = delegate{};
		public event EventHandler<EventArgs> OnPopupAdClosed = delegate{};
		#endregion
		
		#region PopupAd public instance method
		public PopupAd(string spotKey){
			this.spotKey = spotKey;
			// The plugin and its Java object are created here, so showPopupAd only needs the
			// stored spot key.
			popupAdPlugin = new PopupAdPlugin(this);
		}
		
		#region PopupAd public instance method: showPopupAd
		public void showPopupAd(){
			popupAdPlugin.showPopupAd(spotKey);
		}
		#endregion
		
		#endregion
		
		#region PopupAd private instance method

		/// <summary>
		/// Because these are explicit interface implementations, they are not part of PopupAd's
		/// public members and can be reached only through the listener interface.
		/// </summary>
		void IgawDisplayAd.Common.IEventCallbackListener.AdLoadSuccess() {
			if(this.OnPopupAdReceiveSuccess != null) {
				this.OnPopupAdReceiveSuccess(this, EventArgs.Empty);
			}
		}
		
		void IgawDisplayAd.Common.IEventCallbackListener.AdLoadFailed(System.Int32 errorCode, System.String errorMessage) {
			if(this.OnPopupAdReceiveFailed != null) {
				IgawDisplayAd.Common.ErrorResult errorResult = new IgawDisplayAd.Common.ErrorResult();
				errorResult.errorCode = errorCode;
				errorResult.errorMessage = errorMessage;
				
				this.OnPopupAdReceiveFailed(this, errorResult);
			}
		}
		
		void IgawDisplayAd.Common.IEventCallbackListener.AdClose() {
			if (this.OnPopupAdClosed != null) {
				this.OnPopupAdClosed(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
