// Example host: creates WebHelper with this machine's services and shows the window named on the command
// line (purchase URL [EXTERNAL_URL...] | news LAUNCH_NUMBER | survey); the page's actions come on standard input.
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Logics.Special;
using Common.Web.Helpers;
using Common.Web.Interfaces;
using Luminar.WebView.Helpers;
using System;
using System.Linq;
using System.Threading.Tasks;

ExampleHost host = new();
WebHelper webHelper = null;
webHelper = new WebHelper(host, new SpecialWebHelper(), "WebView example",
	result =>
	{
		Console.WriteLine($"activation result: {result}");
		webHelper.CloseWebWindow();
		return Task.CompletedTask;
	},
	param => Console.WriteLine($"popup closed: {param}"),
	host, host, host, new EvderiaAPIHelper("http://localhost:8000/survey"));

switch (args[0])
{
	case "purchase":
		webHelper.ShowPurchase(args[1], args.Skip(2).ToList());
		break;
	case "news":
		await webHelper.ShowEvderiaNewsAsync(int.Parse(args[1]));
		break;
	case "survey":
		webHelper.ShowSurvey();
		break;
}

/// <summary>
/// The host's own services, all pointing at this machine.
/// </summary>
internal class ExampleHost : IHardwareHelper, IOnlineUrls, IApplicationInfo, ISurveyWebClient
{
	public string GetUserHID() => Environment.MachineName;

	public string AppVersionFull => typeof(ExampleHost).Assembly.GetName().Version.ToString();

	public BundleIdEnum BundleId => BundleIdEnum.Default;

	public string EvderiaCom => "http://localhost:8000";

	public string EvderiaNews => "http://localhost:8000/news";
}
