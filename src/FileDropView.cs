/*
 * Draws a dark panel with two light separator lines and three localized headers, and accepts file
 * drags. On drag entry, file paths are read from the dragging pasteboard, and the drag is offered
 * as a copy only if a Validator is set and accepts them. On drop, the same paths go to
 * FilesDropped, which may receive null. Both properties are set from outside after construction,
 * and until then drags are refused.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;

using App.Logic;

namespace App.Ui;

// App window view that'll let you drop files into for processing
[Register("DropView")]
public class FileDropView : NSView
{
	public FileDropView(nint handle) : base(handle) => this.Initialize();

	[Export("initWithCoder:")]
	public FileDropView(NSCoder coder) : base(coder) => this.Initialize();

	public MainWindow.FilesDroppedHandler? FilesDropped { get; set; }

	public FileValidator? Validator { get; set; }

	/// <summary>
	/// Both constructors register the filenames type so AppKit sends drag callbacks to this view at
	/// all.
	/// </summary>
	private void Initialize() => RegisterForDraggedTypes(new string[] { NSPasteboard.NSFilenamesType });

	public override void DrawRect(CGRect dirtyRect)
	{
		// Perform base class drawing
		base.DrawRect(dirtyRect);

		// Draw background
		MainWindow.DarkColor().Set();
		NSBezierPath.FillRect(dirtyRect);

		// Top cutoff positions
		nfloat columnLineY = Bounds.Height - 74f;
		// The title strip is the top 42 points and the column header strip ends 74 points down; in
		// a 400-point-tall unflipped view the lines sit at y=358 and y=326.
		nfloat titleLineY = Bounds.Height - 42;

		// Draw top separator lines
		NSBezierPath separator = new NSBezierPath();
		separator.MoveTo(new CGPoint(0, titleLineY));
		separator.LineTo(new CGPoint(Bounds.Width, titleLineY));
		separator.MoveTo(new CGPoint(0, columnLineY));
		separator.LineTo(new CGPoint(Bounds.Width, columnLineY));
		separator.LineWidth = 2;
		MainWindow.LightColor().Set();
		separator.Stroke();

		// Draw text labels
		DrawLabel(Localizer.Localize("SUBTITLES"), 24, new CGPoint(17, Bounds.Height - 37));
		DrawLabel(Localizer.Localize("FILES"), 14, new CGPoint(17, Bounds.Height - 71));
		DrawLabel(Localizer.Localize("STATUS"), 14, new CGPoint(Bounds.Width - 60, Bounds.Height - 71));
	}

	private static void DrawLabel(string text, int fontSize, CGPoint position)
	{
		// Build attributes
		NSColor textColor = NSColor.FromCalibratedWhite(0.7764706f, 1);
		NSMutableDictionary attributes = new NSMutableDictionary();

		// If this font is unavailable, no font attribute is set and the label draws in the default
		// font.
		NSFont? font = NSFont.FromFontName("UbuntuCondensed-Regular", fontSize);
		if (font != null) attributes[NSStringAttributeKey.Font] = font;
		attributes[NSStringAttributeKey.ForegroundColor] = textColor;

		NSString label = new NSString(text);
		label.DrawString(position, attributes);
	}

	private static string[]? GetDroppedPaths(NSDraggingInfo? info)
	{
		if (info != null)
		{
			NSPasteboard pasteboard = info.DraggingPasteboard;
			// The pasteboard must list the filenames type before it is read; any other drag
			// content yields null.
			if (pasteboard != null && pasteboard.Types != null && Array.IndexOf<string>(pasteboard.Types, NSPasteboard.NSFilenamesType.ToString()) >= 0)
			{
				var properties = pasteboard.GetPropertyListForType(NSPasteboard.NSFilenamesType);
				if (properties != null) return NSArray.StringArrayFromHandle(properties.Handle);
			}
		}
		return null;
	}

	public override NSDragOperation DraggingEntered(NSDraggingInfo sender)
	{
		// Get paths of dropped files
		string[]? paths = GetDroppedPaths(sender);

		if (Validator != null && Validator.CanProcess(paths))
			return NSDragOperation.Copy;

		// We can't handle the dragged item
		return NSDragOperation.None;
	}

	public override bool PerformDragOperation(NSDraggingInfo sender)
	{
		if (FilesDropped != null)
		{
			string[]? paths = GetDroppedPaths(sender);
			// Paths may be null here, and returning true still reports the drop as accepted.
			FilesDropped.Invoke(paths);
			return true;
		}
		return false;
	}
}
