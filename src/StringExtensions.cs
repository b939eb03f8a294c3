/*
 * String extensions that turn locale identifiers into capitalized display names and hand file
 * paths to the workspace. Both display-name methods share CapitalizeForLocale, which prefers
 * native locale-aware capitalization and otherwise falls back to .NET title casing. The path
 * methods return false for empty or nonexistent paths without calling the workspace.
 */
namespace App.Ui
{
	public static class StringExtensions
	{
		public static string ToLocaleDisplayName(this string identifier)
		{
			return CapitalizeForLocale(Foundation.NSLocale.CurrentLocale.GetIdentifierDisplayName(identifier));
		}
		/// <summary>
		/// Names the locale in its own language, then capitalizes with the current locale; for
		/// example "fr" gives "français", which becomes "Français".
		/// </summary>
		public static string ToLocaleDisplayNameIn(this string identifier)
		{
			Foundation.NSLocale locale = new Foundation.NSLocale(identifier) ?? Foundation.NSLocale.CurrentLocale;
			return CapitalizeForLocale(locale.GetIdentifierDisplayName(identifier));
		}
		private static string CapitalizeForLocale(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}
			Foundation.NSString nativeText = new Foundation.NSString(text);
			ObjCRuntime.Selector selector = new ObjCRuntime.Selector("capitalizedStringWithLocale:");
			// Uses the native capitalization only when the string responds to the selector;
			// otherwise it falls back.
			if (nativeText.RespondsToSelector(selector))
			{
				return nativeText.Capitalize(Foundation.NSLocale.CurrentLocale).ToString();
			}
			if (Foundation.NSLocale.PreferredLanguages.Length > 0)
			{
				string language = Foundation.NSLocale.PreferredLanguages[0];
				// Preferred-language identifiers can contain underscores, while .NET culture names
				// use hyphens, so "pt_BR" becomes "pt-BR".
				string cultureName = language.Replace("_", "-");
				try
				{
					System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(cultureName);
					return culture.TextInfo.ToTitleCase(text);
				}
				catch (System.Globalization.CultureNotFoundException)
				{
				}
			}
			return text;
		}
		public static bool RevealInFinder(this string path)
		{
			if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
			{
				string directory = System.IO.Path.GetDirectoryName(path);
				// Passes the containing folder as the root so Finder shows that folder with the
				// file selected.
				return AppKit.NSWorkspace.SharedWorkspace.SelectFile(path, directory);
			}
			return false;
		}
		public static bool OpenWithDefaultApp(this string path)
		{
			return !string.IsNullOrEmpty(path) && System.IO.File.Exists(path) && AppKit.NSWorkspace.SharedWorkspace.OpenFile(path);
		}
	}
}
