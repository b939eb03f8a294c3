using Foundation;
using AppKit;

using App.Logic;

namespace App.Ui
{
	[Register ("AppDelegate")]
	public class AppDelegate : NSApplicationDelegate
	{
		MainWindowController mainWindowController;
		NSWindowController settingsWindowController;

		public override void DidFinishLaunching (NSNotification notification)
		{
			mainWindowController = new MainWindowController ();
			mainWindowController.ShowWindow (this);
			mainWindowController.DropView.Validator = new FileValidator ();
			mainWindowController.DropView.FilesDropped = OnFilesDropped;
		}

		public override void WillTerminate (NSNotification notification)
		{
			mainWindowController.DisposeResources ();
		}

		[Export ("showSettings:")]
		void ShowSettings (NSObject sender)
		{
			// The controller is kept, so choosing the item again shows the same window.
			settingsWindowController ??= new NSWindowController ("SettingsWindow");
			settingsWindowController.ShowWindow (this);
		}

		void OnFilesDropped (string[]? paths)
		{
			// A drag without file names hands on null, which holds nothing to request.
			if (paths == null)
				return;
			mainWindowController.HintView.Hidden = true;
			mainWindowController.RequestsView.AddRequests (paths);
		}
	}
}
