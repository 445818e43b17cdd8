// Stand-in for the shared Common.Infrastructure library: extensions, events, host service interfaces,
// logging and a working request helper; analytics and the system browser only print what they would do.
using Common.Infrastructure.Logics.Loggers;
using Prism.Events;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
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

	public interface IOnlineUrls
	{
		string EvderiaCom { get; }

		string EvderiaNews { get; }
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

	/// <summary>
	/// Posts the request as a URL-encoded form and reads the JSON answer; an empty body is no answer.
	/// </summary>
	public class SpecialWebHelper : ISpecialWebHelper
	{
		private static readonly HttpClient _httpClient = new();

		public bool IsNetworkAvailable() => NetworkInterface.GetIsNetworkAvailable();

		public string BuildRequestData(Dictionary<string, string> parameters)
			=> string.Join("&", parameters.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}"));

		public async Task<ContentResponseData> GetServerContentResultAsync(string serverUrl, string requestData)
		{
			HttpResponseMessage response = await _httpClient.PostAsync(serverUrl,
				new StringContent(requestData, Encoding.UTF8, "application/x-www-form-urlencoded"));
			string body = await response.Content.ReadAsStringAsync();
			return body == "" ? null : JsonSerializer.Deserialize<ContentResponseData>(body, JsonSerializerOptions.Web);
		}
	}
}
