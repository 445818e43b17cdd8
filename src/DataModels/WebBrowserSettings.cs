/*
 * Presets the window title to the product name, a container holding the callback object, and a
 * 1024×700 size.
 */
using Common.Web.DataModels;
using Luminar.WebView.Interfaces;

namespace Luminar.WebView.DataModels
{
	internal class WebBrowserSettings : WebBrowserSettingsBase
	{
		/// <summary>
		/// WebHelper reads these constants to restore this size after a news window has changed it.
		/// </summary>
		public const int DefaultWidth = 1024;
		public const int DefaultHeight = 700;

		public WebBrowserSettings(string productName, ICefJsObjectCallBack cefJsObjectCallBack)
		{
			Title = productName;
			CefJsObjectContainer = new CefJsObjectContainer(cefJsObjectCallBack);

			Width = DefaultWidth;
			Height = DefaultHeight;
		}
	}
}
