/*
 * Registers an NSWindow subclass under the native name SettingsWindow, so it can be built from a
 * native handle or an archive.
 */
using Foundation;
using AppKit;

namespace App.Ui
{
	[Register("SettingsWindow")]
	public class SettingsWindow : NSWindow
	{
		public SettingsWindow(System.IntPtr handle) : base(handle)
		{
		}
		[Export("initWithCoder:")]
		public SettingsWindow(NSCoder coder) : base(coder)
		{
		}
	}
}
