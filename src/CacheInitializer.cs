using System.IO;

namespace App.Ui
{
	public static class CacheInitializer
	{
		// The app's cache folder, in the user's temporary folder.
		public static void Run ()
		{
			Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "Subtitles"));
		}
	}
}
