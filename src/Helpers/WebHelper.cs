/*
 * Opens modal browser windows for purchase, news and survey pages. It routes calls from the
 * CefJsObject held in the settings back to delegates supplied by the owner. Purchase and news
 * share one settings object, and each show method overwrites its fields before building a view
 * model; the survey builds its own settings. News is fetched first with a request built from
 * hardware, culture and app info, and nothing is shown when the network is down or the response is
 * empty. URIs published as UriRequested on the event aggregator are opened through UrlManager.
 */
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Events.WebEvents;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Special;
using Common.Localizer;
using Common.Web.DataModels;
using Common.Web.Helpers;
using Common.Web.Interfaces;
using Common.Web.Licensing;
using Common.WebBrowser.ViewModels;
using Common.WebBrowser.Views;
using Luminar.WebView.DataModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Luminar.WebView.Interfaces;

namespace Luminar.WebView.Helpers
{
    public class WebHelper : ICefJsObjectCallBack
	{
		private readonly IEventAggregator _eventAggregator;
		private readonly IWebBrowserSettings _webBrowserSettings;

		/// <summary>
		/// Each window field is kept only while its window is visible. The Init methods replace a
		/// window that was closed or never created.
		/// </summary>
		private WebWindow _webWindow;
		private NewsWebWindow _newsWebWindow;
		private SurveyWebWindow _surveyWebWindow;

		private readonly Func<string, Task> _onActivationResult;
		private readonly Action<string> _onClosePopup;

		private readonly IHardwareHelper _hardwareHelper;
		private readonly ISpecialWebHelper _specialWebHelper;
		private readonly IOnlineUrls _onlineUrls;
		private readonly IApplicationInfo _applicationInfo;

		private readonly ISurveyWebClient _surveyWebClient;
		private readonly EvderiaAPIHelper _evderiaAPIHelper;

		public WebHelper(
			IHardwareHelper hardwareHelper,
			ISpecialWebHelper specialWebHelper,
			string productName,
			Func<string, Task> onActivationResult,
			Action<string> onClosePopup,
			IOnlineUrls onlineUrls,
			IApplicationInfo applicationInfo,
			ISurveyWebClient surveyWebClient,
			EvderiaAPIHelper evderiaAPIHelper)
		{
			_onActivationResult = onActivationResult;
			_onClosePopup = onClosePopup;

			_eventAggregator = EventContainer.EventInstance.EventAggregator;
			// Passing this makes the settings' CefJsObject relay into the explicit
			// ICefJsObjectCallBack methods below.
			_webBrowserSettings = new WebBrowserSettings(productName, this);

			_eventAggregator.GetEvent<UriRequested>().Subscribe(OnUriRequested);

			_hardwareHelper = hardwareHelper;
			_specialWebHelper = specialWebHelper;
			_onlineUrls = onlineUrls;
			_applicationInfo = applicationInfo;

			_surveyWebClient = surveyWebClient;
			_evderiaAPIHelper = evderiaAPIHelper;
		}

		private void OnUriRequested(string uri)
		{
			OpenExternalUrl(uri);
		}

		public void ShowPurchase(string url, List<string> urlExternal)
		{
			InitWebWindow();

			_webBrowserSettings.BrowserUri = url;
			// Reset from an earlier news popup's size and hosts.
			_webBrowserSettings.Width = WebBrowserSettings.DefaultWidth;
			_webBrowserSettings.Height = WebBrowserSettings.DefaultHeight;
			// Scripts are cleared and the notify list is replaced as well, so the purchase page
			// starts from these values alone.
			_webBrowserSettings.HostsListToOpenInExternalBrowser = new List<string>();
			_webBrowserSettings.JavaScriptList = new List<string>();
			_webBrowserSettings.UriListToNotifyOnRequest = urlExternal;

			ActivateWebViewModel dataContext = new ActivateWebViewModel(_webBrowserSettings);
			_webWindow.DataContext = dataContext;
			_webWindow.ShowDialog();
		}

        public async Task ShowEvderiaNewsAsync(int launchNumber)
        {
            ContentResponseData responseContent =
                await GetEvderiaNewsAsync(launchNumber).KeepContext();
            // A null response and an empty one both stop here, without opening a window or sending
            // analytics.
            if (responseContent?.IsEmpty ?? true)
            {
                return;
            }

            InitNewsWebWindow();

            _webBrowserSettings.BrowserUri = responseContent.Link;
            // One pixel is added to each dimension, so a 400×300 response opens a 401×301 window.
            _webBrowserSettings.Width = responseContent.Width + 1;
            _webBrowserSettings.Height = responseContent.Height + 1;
            _webBrowserSettings.JavaScriptList = new List<string>();
            // Only the host of the EvderiaCom URL is kept. A malformed URL would throw from the
            // Uri constructor.
            _webBrowserSettings.HostsListToOpenInExternalBrowser = new List<string>
            {
                new Uri(_onlineUrls.EvderiaCom).Host
            };

            WebViewModel dataContext = new WebViewModel(_webBrowserSettings);
			_newsWebWindow.DataContext = dataContext;
			_newsWebWindow.ShowDialog();

            // ShowDialog blocks until the window closes, so this is sent only after the news
            // window is dismissed.
            Analytics.Send(AnalyticsEventsEnum.ShowEvderiaNewsResult);
        }

		public void CloseWebWindow()
		{
			// Dispatcher.Invoke runs the close on the window's own thread, so any thread may call
			// this. Nothing happens if no purchase window was ever created.
			_webWindow?.Dispatcher.Invoke(() => { _webWindow?.Close(); });
		}

		private async Task<ContentResponseData> GetEvderiaNewsAsync(int launchNumber)
		{
		    // When offline, an empty response is returned instead of calling the server.
		    if (!_specialWebHelper.IsNetworkAvailable())
		    {
                return new ContentResponseData();
		    }

            string serverUrl = _onlineUrls.EvderiaNews;
			string requestDataString = GetEvderiaNewsData(launchNumber);
			
            return await _specialWebHelper.GetServerContentResultAsync(serverUrl, requestDataString)
                .FreeContext();
        }

		private void InitNewsWebWindow()
		{
			// The window is reused only while still visible; otherwise a new one is made, because
			// a closed WPF window cannot be shown again.
			_newsWebWindow = _newsWebWindow == null || !_newsWebWindow.IsVisible
				? new NewsWebWindow()
				: _newsWebWindow;
		}

		private void InitSurveyWebWindow()
		{
			_surveyWebWindow = _surveyWebWindow == null || !_surveyWebWindow.IsVisible
				? new SurveyWebWindow()
				: _surveyWebWindow;
		}

		private void InitWebWindow()
		{
			_webWindow = _webWindow == null || !_webWindow.IsVisible
				? new WebWindow()
				: _webWindow;
		}

		private void OpenExternalUrl(string url)
		{
			UrlManager.OpenUrl(url);
		}

		void ICefJsObjectCallBack.SetActivationResult(string param)
		{
			// The Task the delegate returns is not awaited. This returns when the delegate yields
			// or finishes.
			_onActivationResult?.Invoke(param);
		}

		void ICefJsObjectCallBack.ClosePopup(string param)
		{
			_onClosePopup?.Invoke(param);
		}

		private string GetEvderiaNewsData(int launchNumber)
		{
			var serialNumber = _hardwareHelper.GetUserHID();
			var language = Translator.Instance.GetCurrentCulture().Name;
			var appVersion = _applicationInfo.AppVersionFull;
			// BundleId is sent as its integer value.
			var bundleId = ((int)_applicationInfo.BundleId).ToString();

			// These five fields go to BuildRequestData, which produces the string sent with the
			// news request.
			var requestParameters = new Dictionary<string, string>
			{
				{ "appVersion", appVersion },
				{ "bundleId", bundleId },
				{ "lang", language },
				{ "launch", launchNumber.ToString() },
				{ "serial", serialNumber },
			};

			return _specialWebHelper.BuildRequestData(requestParameters);
		}

		public void ShowSurvey()
		{
			bool isNetworkAvailable = _specialWebHelper.IsNetworkAvailable();
			// With no network, the method returns without opening anything.
			if (isNetworkAvailable)
			{
				InitSurveyWebWindow();

				string userToken = LicenseChecker.Instance.GetUserToken();
				string request = _evderiaAPIHelper.GetSurveyViewUrl(userToken);

				// The survey gets its own settings built on the survey client, so the shared
				// _webBrowserSettings is untouched.
				SurveyWebSettings surveyWebSettings = new SurveyWebSettings(_surveyWebClient)
				{
					BrowserUri = request
				};

				WebViewModel dataContext = new WebViewModel(surveyWebSettings);
				_surveyWebWindow.DataContext = dataContext;
				// This is wired before ShowDialog, so the callback's Close event can close the
				// modal window while it is open.
				surveyWebSettings.CefJsObjectCallBack.Close +=
					_surveyWebWindow.Close;
				_surveyWebWindow.ShowDialog();
			}
		}
	}
}
