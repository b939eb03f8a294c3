/*
 * Window class registered as MainWindow with the Objective-C runtime, so it can be created from
 * unmanaged code or from a XIB. It also offers static helpers for shared grays and a row height.
 */
using System;

using Foundation;
using AppKit;

namespace App.Ui
{
	[Register ("MainWindow")]
	public class MainWindow : NSWindow
	{
		#region Constructors

		// Called when created from unmanaged code
		public MainWindow (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public MainWindow (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		public delegate void FilesDroppedHandler (string[]? paths);

		public static NSColor DarkColor ()
		{
			// Calibrated white of 15/255, about 0.06, which is near black; alpha 1 keeps it
			// opaque.
			return NSColor.FromCalibratedWhite (15f/255f, 1f);
		}

		public static NSColor MidColor ()
		{
			return NSColor.FromCalibratedWhite (40f/255f, 1f);
		}

		public static NSColor LightColor ()
		{
			return NSColor.FromCalibratedWhite (199f/255f, 1f);
		}

		public static float DefaultRowHeight ()
		{
			return 72;
		}
	}
}
