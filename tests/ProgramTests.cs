using System;
using System.Globalization;
using System.IO;
using System.Linq;
using AppKit;
using App.Logic;
using App.Ui;
using Xunit;

// The stand-in's application is one per process, and the console is shared.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class ProgramTests : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory ().FullName;

	public void Dispose () => Directory.Delete (folder, true);

	string File (string name)
	{
		string path = Path.Combine (folder, name);
		System.IO.File.WriteAllText (path, "");
		return path;
	}

	// Starts the program through its own entry point, with the typed events as standard input.
	static string Run (params string[] events)
	{
		var output = new StringWriter ();
		// At the end of input ReadLine gives null, so the loop ends even when no Quit event is
		// sent.
		Console.SetIn (new StringReader (string.Join ("\n", events)));
		Console.SetOut (output);
		typeof (MainWindow).Assembly.EntryPoint.Invoke (null, [new string[0]]);
		return output.ToString ();
	}

	/// <summary>
	/// Takes everything from the last print onward, which is the key window after the final event.
	/// </summary>
	static string LastWindow (string output) => output[output.LastIndexOf ("window ")..];

	[Fact]
	public void StartShowsMainWindowWithLabelsHintEmptyTableAndOverlayScrollers ()
	{
		string shown = Run ();
		Assert.StartsWith ("window \"Subtitles\" (MainWindow)", shown);
		foreach (string part in new[] { "FileDropView", "\"SUBTITLES\" at 17,363", "\"FILES\" at 17,329", "\"STATUS\" at 540,329",
			"HintPanelView", "\"Drop video files here\"", "RequestsTableView", "no rows", "Overlay scrollers" })
			Assert.Contains (part, shown);
	}

	[Fact]
	public void LegacyScrollersArePutBackToOverlay ()
	{
		Assert.Contains ("Overlay scrollers", LastWindow (Run ("scrollers legacy")));
	}

	[Fact]
	public void QuitEndsTheProgramAndReleasesTheScrollerObserver ()
	{
		string shown = Run ("menu Quit Subtitles", "drop " + File ("a.mkv"));
		// Terminate stops the loop before the next line is read, so the drop is never dispatched
		// and only the start print remains.
		Assert.Single (shown.Split ("window ", StringSplitOptions.RemoveEmptyEntries));
		var scrollView = NSApplication.SharedApplication.KeyWindow.ContentView.Subviews.OfType<NSScrollView> ().Single ();
		// If the observer were still attached, it would set the style back to Overlay, as it does
		// in LegacyScrollersArePutBackToOverlay.
		scrollView.ScrollerStyle = NSScrollerStyle.Legacy;
		Assert.Equal (NSScrollerStyle.Legacy, scrollView.ScrollerStyle);
	}

	[Fact]
	public void DroppedVideosBecomeRowsBelowEarlierOnesAndTheHintGoes ()
	{
		// One part a print: at the start, then after each event.
		string[] shown = Run ($"drop {File ("notes.txt")}", $"drop {File ("a.mkv")} {File ("b.MP4")}", $"drop {File ("c.avi")}").Split ("window ");
		// Index 0 is the empty text before the first print. The text file's refusal is written
		// after the start print, so it ends part 1.
		Assert.EndsWith ("drop refused\n", shown[1]);
		Assert.Contains ("HintPanelView", shown[2]);
		Assert.Contains ("no rows", shown[2]);
		Assert.Contains ("row 1: a.mkv", shown[3]);
		Assert.Contains ("row 2: b.MP4", shown[3]);
		Assert.DoesNotContain ("HintPanelView", shown[3]);
		Assert.Contains ("row 3: c.avi", shown[4]);
	}

	[Fact]
	public void FileValidatorTakesOnlyExistingVideoFiles ()
	{
		var validator = new FileValidator ();
		Assert.True (validator.CanProcess ([File ("a.mkv"), File ("b.MP4"), File ("c.mpeg")]));
		Assert.False (validator.CanProcess (null));
		Assert.False (validator.CanProcess ([]));
		// The folder exists but is not a file, so File.Exists is false.
		Assert.False (validator.CanProcess ([folder]));
		Assert.False (validator.CanProcess ([Path.Combine (folder, "missing.mkv")]));
		Assert.False (validator.CanProcess ([File ("a.mkv"), File ("notes.txt")]));
		// Path.GetExtension gives an empty string for a name with no dot, so "mkv" alone is
		// rejected.
		Assert.False (validator.CanProcess ([File ("mkv")]));
	}

	[Fact]
	public void DropViewWithoutValidatorOrHandlerRefusesTheDrag ()
	{
		var pasteboard = new NSPasteboard ();
		pasteboard.SetPropertyListForType (Foundation.NSArray.FromStrings (File ("a.mkv")), NSPasteboard.NSFilenamesType);
		var info = new NSDraggingInfo { DraggingPasteboard = pasteboard };
		// Made through the handle constructor with no Validator and no FilesDropped set.
		var view = new FileDropView (0);
		Assert.Equal (NSDragOperation.None, view.DraggingEntered (info));
		Assert.False (view.PerformDragOperation (info));
	}

	[Fact]
	public void SettingsMenuItemOpensTheSettingsWindow ()
	{
		string shown = LastWindow (Run ("menu Settings…"));
		Assert.StartsWith ("window \"Settings\" (SettingsWindow)", shown);
	}

	[Fact]
	public void IconsHaveTheirSizeAndFillInTheColoursGiven ()
	{
		NSColor color = IconRenderer.LightGrayColor (), back = IconRenderer.DarkGrayColor ();
		foreach (var (image, size, colors) in new[] {
			(IconRenderer.CreatePencilIcon (color), 22, new[] { color }),
			(IconRenderer.CreateAlertIcon (color), 22, [color]),
			(IconRenderer.CreatePlayBadgeIcon (back, color), 14, [back, color]),
			(IconRenderer.CreateBrandIcon (color), 14, [color, color]) }) {
			Assert.Equal (new CoreGraphics.CGSize (size, size), image.Size);
			// LockFocus makes the image's own context current, so Drawn is the list recorded in
			// that context, and the list stays valid after UnlockFocus.
			image.LockFocus ();
			var drawn = NSGraphicsContext.CurrentContext.Drawn;
			image.UnlockFocus ();
			Assert.Equal (colors, drawn.Select (d => d.Color));
			// Every point may stray at most one unit outside the icon's height.
			Assert.All (drawn.SelectMany (d => d.Elements).SelectMany (e => e.Points), p => Assert.InRange ((double) p.Y, -1, size + 1));
		}
	}

	[Fact]
	public void LocaleDisplayNamesInTheCurrentAndTheirOwnLanguage ()
	{
		// Fixes both cultures so the names come out in English whatever the machine is set to.
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo ("en-US");
		Assert.Equal ("French", "fr".ToLocaleDisplayName ());
		Assert.Equal ("Français", "fr".ToLocaleDisplayNameIn ());
		Assert.Equal ("German (Germany)", "de_DE".ToLocaleDisplayName ());
		Assert.Equal ("Deutsch (Deutschland)", "de_DE".ToLocaleDisplayNameIn ());
	}

	[Fact]
	public void RevealAndOpenAskTheWorkspaceOnlyForAnExistingFile ()
	{
		var output = new StringWriter ();
		Console.SetOut (output);
		string file = File ("a.mkv");
		Assert.True (file.RevealInFinder ());
		Assert.True (file.OpenWithDefaultApp ());
		Assert.False (Path.Combine (folder, "missing.mkv").RevealInFinder ());
		Assert.False (folder.OpenWithDefaultApp ());
		Assert.False ("".RevealInFinder ());
		// Only the two calls on the existing file reach the workspace, so only they print.
		Assert.Equal ($"Finder: reveal {file} in {folder}\nFinder: open {file}\n", output.ToString ());
	}
}
