// Stand-in for the shared Common.Web library: browser settings, the news answer, the survey address
// and the sign-in service, where nobody is signed in.
using Common.Web.DataModels;
using Common.Web.Interfaces;
using System.Net;

namespace Common.Web.Interfaces
{
	public interface ISurveyWebClient
	{
	}

	public interface IWebBrowserSettings
	{
		string Title { get; }

		BaseCefJsObjectContainer CefJsObjectContainer { get; }

		string BrowserUri { get; set; }

		int Width { get; set; }

		int Height { get; set; }

		List<string> JavaScriptList { get; set; }

		List<string> UriListToNotifyOnRequest { get; set; }

		List<string> HostsListToOpenInExternalBrowser { get; set; }
	}
}

namespace Common.Web.DataModels
{
	/// <summary>
	/// Hands the object that page scripts call to the browser.
	/// </summary>
	public abstract class BaseCefJsObjectContainer
	{
		public abstract object GetCefJsObject();
	}

	public class WebBrowserSettingsBase : IWebBrowserSettings
	{
		public string Title { get; set; }

		public BaseCefJsObjectContainer CefJsObjectContainer { get; set; }

		public string BrowserUri { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public List<string> JavaScriptList { get; set; }

		public List<string> UriListToNotifyOnRequest { get; set; }

		public List<string> HostsListToOpenInExternalBrowser { get; set; }
	}

	/// <summary>
	/// The news server's answer; without a link there is nothing to show.
	/// </summary>
	public class ContentResponseData
	{
		public string Link { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public bool IsEmpty => string.IsNullOrEmpty(Link);
	}

	/// <summary>
	/// The survey page's script object: its close method raises Close.
	/// </summary>
	public class SurveyCefJsObject
	{
		public event Action Close;

		public void close(string param) => Close?.Invoke();
	}

	public class SurveyWebSettings : WebBrowserSettingsBase
	{
		public SurveyCefJsObject CefJsObjectCallBack { get; } = new();

		public SurveyWebSettings(ISurveyWebClient surveyWebClient)
		{
			CefJsObjectContainer = new SurveyCefJsObjectContainer(CefJsObjectCallBack);
		}

		private class SurveyCefJsObjectContainer(object cefJsObject) : BaseCefJsObjectContainer
		{
			public override object GetCefJsObject() => cefJsObject;
		}
	}
}

namespace Common.Web.Helpers
{
	public class EvderiaAPIHelper(string surveyUrl)
	{
		public string GetSurveyViewUrl(string userToken) => $"{surveyUrl}?token={WebUtility.UrlEncode(userToken)}";
	}
}

namespace Common.Web.Licensing
{
	public class LicenseChecker
	{
		public static LicenseChecker Instance { get; } = new();

		public string GetUserToken() => null;
	}
}
