namespace App.Ui
{
	[Foundation.RegisterAttribute("SettingsWindow")]
	public class SettingsWindow : AppKit.NSWindow
	{
		/// <summary>
		/// Needed by the runtime to wrap an existing native window.
		/// </summary>
		public SettingsWindow(System.IntPtr handle) : base(handle)
		{
		}
		/// <summary>
		/// Lets the window load from a nib or storyboard.
		/// </summary>
		[Foundation.ExportAttribute("initWithCoder:")]
		public SettingsWindow(Foundation.NSCoder coder) : base(coder)
		{
		}
	}
}
