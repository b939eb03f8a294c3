/*
 * Controls the window loaded from the MainWindow nib, exposes its outlet views, and keeps the
 * scroll view's scrollers in overlay style. Once the window loads, it forces overlay style and
 * observes the scrollerStyle key, setting overlay again whenever the style changes. A flag stops
 * that reassignment from recursing through the observer. DisposeResources disposes the controller
 * and ends the observation.
 */
using System;
using System.Linq;
using Foundation;
using AppKit;

namespace App.Ui
{
	[Register ("MainWindowController")]
	public class MainWindowController : NSWindowController
	{
		IDisposable scrollerStyleObserver;
		bool isAdjustingScrollerStyle;

		#region Constructors

		// Called when created from unmanaged code
		public MainWindowController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public MainWindowController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public MainWindowController () : base ("MainWindow")
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		public void DisposeResources ()
		{
			Dispose ();
			// The field is cleared afterward, so repeated calls skip this step.
			if (scrollerStyleObserver != null) {
				scrollerStyleObserver.Dispose ();
				scrollerStyleObserver = null;
			}
		}

		public override void WindowDidLoad ()
		{
			base.WindowDidLoad ();

			if (scrollView != null) {
				scrollView.ScrollerStyle = NSScrollerStyle.Overlay;
				// The token is kept so DisposeResources can end the observation.
				scrollerStyleObserver = scrollView.AddObserver (
					"scrollerStyle", default (NSKeyValueObservingOptions), OnScrollerStyleChanged);
			}
		}

		public new MainWindow Window => (MainWindow)base.Window;

		public FileDropView DropView => dropView;

		public RequestsTableView RequestsView => requestsView;

		public NSView HintView => hintView;

		[Outlet]
		FileDropView dropView { get; set; }

		[Outlet]
		HintPanelView hintView { get; set; }

		[Outlet]
		RequestsTableView requestsView { get; set; }

		[Outlet]
		NSScrollView scrollView { get; set; }

		void OnScrollerStyleChanged (NSObservedChange change)
		{
			// Assigning the style fires this observer again; the flag makes that nested call do
			// nothing.
			if (!isAdjustingScrollerStyle) {
				isAdjustingScrollerStyle = true;
				scrollView.ScrollerStyle = NSScrollerStyle.Overlay;
				isAdjustingScrollerStyle = false;
			}
		}
	}
}
