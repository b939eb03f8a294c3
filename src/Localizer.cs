/*
 * Looks up a key in the main bundle's default strings table; missing keys come back unchanged.
 */
namespace App.Ui
{
	public static class Localizer
	{
		public static string Localize(string key)
		{
			return Foundation.NSBundle.MainBundle.LocalizedString(key, string.Empty, string.Empty);
		}
	}
}
