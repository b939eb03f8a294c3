/*
 * Entry point that runs four initializers in sequence, then initializes AppKit and enters its main
 * event loop.
 */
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
			ProfileInitializer.Run ();
			LoggingInitializer.Run ();
			CacheInitializer.Run ();
			ThemeInitializer.Run ();
			NSApplication.Init ();
			NSApplication.Main (args);
		}
	}
}
