using System.IO;
using System.Runtime;

namespace App.Ui
{
	public static class ProfileInitializer
	{
		// Records which methods start-up compiles, so later starts compile them ahead on spare cores.
		public static void Run ()
		{
			ProfileOptimization.SetProfileRoot (Path.GetTempPath ());
			ProfileOptimization.StartProfile ("Subtitles.profile");
		}
	}
}
