// Stand-in for the shared Common.Localizer library: the current culture is the UI culture.
using System.Globalization;

namespace Common.Localizer
{
	public class Translator
	{
		public static Translator Instance { get; } = new();

		public CultureInfo GetCurrentCulture() => CultureInfo.CurrentUICulture;
	}
}
