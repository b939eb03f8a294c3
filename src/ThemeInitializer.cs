using System;

namespace App.Ui
{
	public static class ThemeInitializer
	{
		// Console text takes the theme's light grey until the program ends.
		public static void Run ()
		{
			Console.ForegroundColor = ConsoleColor.Gray;
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => Console.ResetColor ();
		}
	}
}
