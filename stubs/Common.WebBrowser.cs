// Stand-in for the shared Common.WebBrowser library, whose WPF windows embed Chromium: a window prints
// the page it shows, then reads what the page does from standard input, a line each.
using Common.Infrastructure.Events.WebEvents;
using Common.Infrastructure.Logics;
using Common.Web.Interfaces;
using Common.WebBrowser.ViewModels;

namespace Common.WebBrowser.ViewModels
{
	public class WebViewModel(IWebBrowserSettings settings)
	{
		public IWebBrowserSettings Settings { get; } = settings;
	}

	public class ActivateWebViewModel(IWebBrowserSettings settings) : WebViewModel(settings)
	{
	}
}

namespace Common.WebBrowser.Views
{
	public class Dispatcher
	{
		public void Invoke(Action action) => action();
	}

	/// <summary>
	/// A line is either an absolute link the page opens, or "name argument": a call of the script
	/// object's method name with the rest of the line.
	/// </summary>
	public class BrowserWindow
	{
		public object DataContext { get; set; }

		public bool IsVisible { get; private set; }

		public Dispatcher Dispatcher { get; } = new();

		public void Close() => IsVisible = false;

		public void ShowDialog()
		{
			IWebBrowserSettings settings = ((WebViewModel)DataContext).Settings;
			Console.WriteLine($"{GetType().Name}: {settings.Title} {settings.BrowserUri} {settings.Width}x{settings.Height}");
			IsVisible = true;
			string line;
			while (IsVisible && (line = Console.ReadLine()) != null)
			{
				if (Uri.TryCreate(line, UriKind.Absolute, out Uri uri))
				{
					if (settings.UriListToNotifyOnRequest?.Contains(line) == true
						|| settings.HostsListToOpenInExternalBrowser?.Contains(uri.Host) == true)
					{
						EventContainer.EventInstance.EventAggregator.GetEvent<UriRequested>().Publish(line);
					}
					continue;
				}
				string[] call = line.Split(' ', 2);
				object cefJsObject = settings.CefJsObjectContainer.GetCefJsObject();
				cefJsObject.GetType().GetMethod(call[0])?.Invoke(cefJsObject, [call.Length > 1 ? call[1] : ""]);
			}
			IsVisible = false;
		}
	}

	public class WebWindow : BrowserWindow
	{
	}

	public class NewsWebWindow : BrowserWindow
	{
	}

	public class SurveyWebWindow : BrowserWindow
	{
	}
}
