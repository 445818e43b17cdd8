// Stand-in for the shared Common.Infrastructure library: extensions, events, host service interfaces,
// logging; analytics and the system browser only print what they would do.
using Common.Infrastructure.Logics.Loggers;
using Prism.Events;
using System.Runtime.CompilerServices;
using Common.Web.DataModels;

namespace Common.Infrastructure.Common.Extensions
{
	public static class TaskExtensions
	{
		public static ConfiguredTaskAwaitable<T> KeepContext<T>(this Task<T> task) => task.ConfigureAwait(true);

		public static ConfiguredTaskAwaitable<T> FreeContext<T>(this Task<T> task) => task.ConfigureAwait(false);
	}
}

namespace Common.Infrastructure.Events.WebEvents
{
	/// <summary>
	/// Carries a link to open in the system browser.
	/// </summary>
	public class UriRequested : PubSubEvent<string>
	{
	}
}

namespace Common.Infrastructure.Interfaces
{
	public interface IHardwareHelper
	{
		string GetUserHID();
	}

	public enum BundleIdEnum
	{
		Default = 1
	}

	public interface IApplicationInfo
	{
		string AppVersionFull { get; }

		BundleIdEnum BundleId { get; }
	}

	public interface IOnlineUrlsBase
	{
		string EvderiaCom { get; }

		string EvderiaNews { get; }
	}

	public interface IOnlineUrls : IOnlineUrlsBase
	{
	}
}

namespace Common.Infrastructure.Logics
{
	public class EventContainer
	{
		public static EventContainer EventInstance { get; } = new();

		public IEventAggregator EventAggregator { get; } = new EventAggregator();
	}

	public enum AnalyticsEventsEnum
	{
		ShowEvderiaNewsResult
	}

	public static class Analytics
	{
		public static void Send(AnalyticsEventsEnum analyticsEvent) => Log.Info($"analytics: {analyticsEvent}");
	}

	public static class UrlManager
	{
		public static void OpenUrl(string url) => Console.WriteLine($"system browser: {url}");
	}
}

namespace Common.Infrastructure.Logics.Loggers
{
	public static class Log
	{
		public static void Info(string message) => Console.WriteLine(message);
	}
}

namespace Common.Infrastructure.Logics.Special
{
	public interface ISpecialWebHelper
	{
		bool IsNetworkAvailable();

		Task<ContentResponseData> GetServerContentResultAsync(string serverUrl, string requestData);

		string BuildRequestData(Dictionary<string, string> parameters);
	}
}
