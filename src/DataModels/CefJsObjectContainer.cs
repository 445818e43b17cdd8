/*
 * Wraps one CefJsObject, built from the given callback at construction, and hands it out untyped
 * through the base-class override.
 */
using Common.Web.DataModels;
using Luminar.WebView.Helpers;
using Luminar.WebView.Interfaces;

namespace Luminar.WebView.DataModels
{
	internal class CefJsObjectContainer: BaseCefJsObjectContainer
	{
		private readonly CefJsObject _cefJsObject;

		public CefJsObjectContainer(ICefJsObjectCallBack cefJsObjectCallBack)
		{
			_cefJsObject = new CefJsObject(cefJsObjectCallBack);
		}

		public override object GetCefJsObject()
		{
			return _cefJsObject;
		}
	}
}
