/*
 * Runs WebHelper against this class, which answers for every host service: a fixed hardware id,
 * URLs and app info, plus a request helper that records the last request in _request and returns
 * _answer. The windows print to the console and read page actions from it, so each test fills
 * standard input and checks the captured output. Callbacks append to _calls, so the order of host
 * calls can be asserted.
 */
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Logics.Special;
using Common.Web.DataModels;
using Common.Web.Helpers;
using Common.Web.Interfaces;
using Luminar.WebView.Helpers;
using System.Globalization;
using Xunit;

/// <summary>
/// Runs the windows through WebHelper as a host creates it; this class hands in the host's services.
/// </summary>
public class WebHelperTests : IHardwareHelper, ISpecialWebHelper, IOnlineUrls, IApplicationInfo, ISurveyWebClient
{
	private readonly StringWriter _output = new();
	private readonly List<string> _calls = new();
	private readonly WebHelper _webHelper;
	/// <summary>
	/// Kept in a field because the constructor's lambda reads it on every call, so a test can swap
	/// the handler after WebHelper is built.
	/// </summary>
	private Func<string, Task> _onActivationResult;
	private bool _online = true;
	private ContentResponseData _answer;
	private string _request;

	public WebHelperTests()
	{
		Console.SetOut(_output);
		_onActivationResult = result =>
		{
			_calls.Add("activation " + result);
			return Task.CompletedTask;
		};
		_webHelper = new WebHelper(this, this, "Product", result => _onActivationResult(result),
			param => _calls.Add("popup " + param), this, this, this, new EvderiaAPIHelper("http://survey.test/"));
	}

	public string GetUserHID() => "hid-1";

	public string AppVersionFull => "1.2.3";

	public BundleIdEnum BundleId => BundleIdEnum.Default;

	public string EvderiaCom => "http://news.test/";

	public string EvderiaNews => "http://news.test/news";

	public bool IsNetworkAvailable() => _online;

	public Task<ContentResponseData> GetServerContentResultAsync(string serverUrl, string requestData)
	{
		_request = serverUrl + " " + requestData;
		return Task.FromResult(_answer);
	}

	/// <summary>
	/// Escapes nothing, so the news test can expect plain key=value text.
	/// </summary>
	public string BuildRequestData(Dictionary<string, string> parameters)
		=> string.Join("&", parameters.Select(p => p.Key + "=" + p.Value));

	[Fact]
	public void PurchasePassesPageCallsToTheHost()
	{
		// Two script calls, then two links. Only help.test/a is in the notify list, so other.test
		// never reaches the system browser.
		Console.SetIn(new StringReader("closePopup later\ngetUserData key-1\nhttp://help.test/a\nhttp://other.test/\n"));
		_webHelper.ShowPurchase("http://shop.test/buy", ["http://help.test/a"]);
		Assert.Contains("WebWindow: Product http://shop.test/buy 1024x700", _output.ToString());
		Assert.Equal(["popup later", "activation key-1"], _calls);
		Assert.Contains("system browser: http://help.test/a", _output.ToString());
		Assert.DoesNotContain("other.test", _output.ToString());
	}

	[Fact]
	public void ActivationHandlerClosesThePurchaseWindow()
	{
		// Closing before any window is shown must not throw.
		_webHelper.CloseWebWindow();
		_onActivationResult = result =>
		{
			_webHelper.CloseWebWindow();
			return Task.CompletedTask;
		};
		// The handler closes the window on getUserData, so the loop stops before reading the
		// second line. That line stays unread, and _calls stays empty because the recording
		// handler was replaced.
		StringReader input = new("getUserData key-1\nclosePopup x\n");
		Console.SetIn(input);
		_webHelper.ShowPurchase("http://shop.test/buy", []);
		Assert.Equal("closePopup x", input.ReadLine());
		Assert.Empty(_calls);
	}

	[Fact]
	public async Task NewsShowsTheAnswerThenSendsAnalytics()
	{
		_answer = new ContentResponseData { Link = "http://news.test/item", Width = 600, Height = 400 };
		Console.SetIn(new StringReader("http://news.test/more\n"));
		await _webHelper.ShowEvderiaNewsAsync(3);
		Assert.Equal("http://news.test/news appVersion=1.2.3&bundleId=1&lang="
			+ CultureInfo.CurrentUICulture.Name + "&launch=3&serial=hid-1", _request);
		string output = _output.ToString();
		// The answer's 600x400 is expected one pixel larger on each side.
		Assert.Contains("NewsWebWindow: Product http://news.test/item 601x401", output);
		// The link line must fall between the window line and the analytics line, so analytics
		// comes only after the dialog ends.
		Assert.InRange(output.IndexOf("system browser: http://news.test/more"), output.IndexOf("NewsWebWindow"),
			output.IndexOf("analytics: ShowEvderiaNewsResult"));
	}

	[Fact]
	public async Task NewsShowsNothingWithoutAnAnswer()
	{
		// _answer is still null here, then has no link, then the network is off. Only the last
		// case sends no request, and none of them prints anything.
		await _webHelper.ShowEvderiaNewsAsync(1);
		_answer = new ContentResponseData();
		await _webHelper.ShowEvderiaNewsAsync(2);
		Assert.EndsWith("launch=2&serial=hid-1", _request);
		_online = false;
		_request = null;
		await _webHelper.ShowEvderiaNewsAsync(3);
		Assert.Null(_request);
		Assert.Empty(_output.ToString());
	}

	[Fact]
	public void SurveyShowsItsAddressAndThePageClosesIt()
	{
		_online = false;
		_webHelper.ShowSurvey();
		Assert.Empty(_output.ToString());
		_online = true;
		StringReader input = new("close\nclose\n");
		Console.SetIn(input);
		_webHelper.ShowSurvey();
		// The empty title gives the double space. The token is empty and the size is 0x0, and the
		// first close ends the loop, leaving the second close unread.
		Assert.Contains("SurveyWebWindow:  http://survey.test/?token= 0x0", _output.ToString());
		Assert.Equal("close", input.ReadLine());
	}
}
