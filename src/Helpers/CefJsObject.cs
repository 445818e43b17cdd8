/*
 * Relays the string it receives to the callback given at construction. It does nothing further
 * when that callback is null.
 */
using Common.Infrastructure.Logics.Loggers;
using Luminar.WebView.Interfaces;

namespace Luminar.WebView.Helpers
{
	internal class CefJsObject
	{
		private readonly ICefJsObjectCallBack _cefJsObjectCallBack;
		public CefJsObject(ICefJsObjectCallBack cefJsObjectCallBack)
		{
			_cefJsObjectCallBack = cefJsObjectCallBack;
		}

		/// <summary>
		/// Logs receipt even when no callback is set. The parameter itself is not logged.
		/// </summary>
		public void getUserData(string param)
		{
			_cefJsObjectCallBack?.SetActivationResult(param);
			Log.Info("getUserData received");
		}

		public void closePopup(string param)
		{
			_cefJsObjectCallBack?.ClosePopup(param);
		}
	}
}
