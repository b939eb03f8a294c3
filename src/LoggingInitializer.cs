using System.Diagnostics;

namespace App.Ui
{
	public static class LoggingInitializer
	{
		// Trace output goes to standard error.
		public static void Run ()
		{
			Trace.Listeners.Add (new ConsoleTraceListener (true));
		}
	}
}
