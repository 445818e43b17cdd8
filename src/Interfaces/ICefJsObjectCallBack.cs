/*
 * Receives the two string calls that CefJsObject relays. WebHelper implements both.
 */
namespace Luminar.WebView.Interfaces
{
	public interface ICefJsObjectCallBack
	{
		void SetActivationResult(string param);

		void ClosePopup(string param);
	}
}
