using AppKit;
using CoreGraphics;

namespace App.Ui
{
	class Program
	{
		public Program ()
		{
		}

		static void Main (string[] args)
		{
			// The four initializers run before NSApplication.Init, so AppKit is not yet set up
			// while they run.
			ProfileInitializer.A ();
			LoggingInitializer.A ();
			CacheInitializer.A ();
			ThemeInitializer.A ();
			NSApplication.Init ();
			NSApplication.Main (args);
		}
	}
}
