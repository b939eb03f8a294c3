// Stand-in for Apple's AppKit bindings, for machines without macOS: only the members the program calls.
// Windows and views live in memory and nibs are read from the app's .xib files; drawing is recorded in the
// current graphics context instead of painted; the user's events are typed lines on standard input, and
// after each the key window is printed as a person would see it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit;

public enum NSDragOperation : ulong { None = 0, Copy = 1 }

public enum NSScrollerStyle : long { Legacy, Overlay }

public enum NSWindingRule : ulong { NonZero, EvenOdd }

public class NSApplicationDelegate : NSObject
{
	public virtual void DidFinishLaunching (NSNotification notification) { }
	public virtual void WillTerminate (NSNotification notification) { }
}

public class NSApplication : NSObject
{
	bool running;
	public static NSApplication SharedApplication { get; private set; }
	public NSApplicationDelegate Delegate { get; set; }
	public NSMenu MainMenu { get; set; }
	public NSWindow KeyWindow { get; internal set; }
	internal readonly HashSet<NSWindow> Windows = new ();
	public static void Init () => SharedApplication = new NSApplication ();

	// Loads the main nib that Info.plist names, launches, then takes one event a line from standard
	// input until Quit or the end of input: "drop PATH...", "menu TITLE" or "scrollers legacy".
	public static void Main (string[] args)
	{
		var app = SharedApplication;
		var plist = XDocument.Load (Path.Combine (AppContext.BaseDirectory, "Info.plist"));
		Nib.Load (plist.Descendants ("key").First (k => k.Value == "NSMainNibFile").ElementsAfterSelf ().First ().Value, app);
		app.Delegate?.DidFinishLaunching (new NSNotification ());
		app.running = true;
		app.Print ();
		while (app.running && Console.ReadLine () is string line) {
			app.Dispatch (line.Split (' ', 2));
			if (app.running)
				app.Print ();
		}
		app.Delegate?.WillTerminate (new NSNotification ());
	}

	/// <summary>
	/// Unlike AppKit, whose terminate: ends the process and never returns, this stub only stops the
	/// event loop, and Main then calls WillTerminate itself.
	/// </summary>
	[Export ("terminate:")]
	public void Terminate (NSObject sender) => running = false;

	void Dispatch (string[] words)
	{
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "drop":
			Drop (rest.Split (' ', StringSplitOptions.RemoveEmptyEntries));
			break;
		case "menu":
			var item = Items (MainMenu).FirstOrDefault (i => i.Title == rest && i.Action != null);
			if (item == null)
				Console.WriteLine ($"no menu item {rest}");
			else
				item.Target.Responder (item.Action.Name).Invoke (item.Target, [item]);
			break;
		case "scrollers" when rest == "legacy":
			foreach (var scrollView in Windows.SelectMany (window => window.ContentView.All ()).OfType<NSScrollView> ())
				scrollView.ScrollerStyle = NSScrollerStyle.Legacy;
			break;
		default:
			Console.WriteLine ($"unknown event {string.Join (' ', words)}");
			break;
		}
	}

	static IEnumerable<NSMenuItem> Items (NSMenu menu) =>
		menu.Items.SelectMany (item => item.Submenu == null ? [item] : Items (item.Submenu).Prepend (item));

	// Drags the files onto the key window's view that takes file names, and lets go.
	void Drop (string[] paths)
	{
		var pasteboard = new NSPasteboard ();
		pasteboard.SetPropertyListForType (NSArray.FromStrings (paths), NSPasteboard.NSFilenamesType);
		var info = new NSDraggingInfo { DraggingPasteboard = pasteboard };
		var view = KeyWindow.ContentView.All ().FirstOrDefault (v => v.DraggedTypes.Contains ((string) NSPasteboard.NSFilenamesType));
		// AppKit also sends draggingUpdated, prepareForDragOperation and concludeDragOperation
		// during a drop, but this stub calls only DraggingEntered and then, if that accepts,
		// PerformDragOperation.
		if (view == null || view.DraggingEntered (info) == NSDragOperation.None || !view.PerformDragOperation (info))
			Console.WriteLine ("drop refused");
	}

	void Print ()
	{
		Console.WriteLine ($"window \"{KeyWindow?.Title}\" ({KeyWindow?.GetType ().Name})");
		KeyWindow?.ContentView?.Print ("  ");
	}
}

// Reads a .xib from beside the app as AppKit loads a nib.
static class Nib
{
	public static void Load (string name, NSObject owner)
	{
		var app = NSApplication.SharedApplication;
		var objects = new Dictionary<string, NSObject> { ["-1"] = app, ["-2"] = owner, ["-3"] = app };
		var root = XDocument.Load (Path.Combine (AppContext.BaseDirectory, name + ".xib")).Root.Element ("objects");
		Make (root, null, objects);
		foreach (var link in root.Descendants ("outlet"))
			Set (objects[(string) link.Parent.Parent.Attribute ("id")], (string) link.Attribute ("property"), objects[(string) link.Attribute ("destination")]);
		foreach (var link in root.Descendants ("action")) {
			var item = (NSMenuItem) objects[(string) link.Parent.Parent.Attribute ("id")];
			item.Target = objects[(string) link.Attribute ("target")];
			item.Action = new Selector ((string) link.Attribute ("selector"));
		}
	}

	// Makes the objects below the element, nested as in the file: a customClass through its Register
	// name, views and windows through initWithCoder, plain objects through the parameterless constructor.
	static void Make (XElement element, NSObject parent, Dictionary<string, NSObject> objects)
	{
		foreach (var child in element.Elements ()) {
			string id = (string) child.Attribute ("id"), name = child.Name.LocalName;
			NSObject made = null;
			if (id != null && !objects.TryGetValue (id, out made) && ClassOf ((string) child.Attribute ("customClass") ?? "NS" + char.ToUpper (name[0]) + name[1..]) is Type type) {
				made = (NSObject) (type.GetConstructor ([typeof (NSCoder)]) is ConstructorInfo fromCoder
					? fromCoder.Invoke ([new NSCoder (child)]) : Activator.CreateInstance (type));
				objects[id] = made;
				if ((string) child.Attribute ("key") is string key)
					Set (parent, key, made);
				else if (parent is NSView view && made is NSView subview)
					view.AddSubview (subview);
				else if (parent is NSMenu menu && made is NSMenuItem menuItem)
					menu.AddItem (menuItem);
				else if (parent is NSTableView table && made is NSTableColumn column)
					table.AddColumn (column);
				else if ((string) child.Attribute ("systemMenu") == "main")
					NSApplication.SharedApplication.MainMenu = (NSMenu) made;
			}
			Make (child, made ?? parent, objects);
		}
	}

	static Type ClassOf (string name) =>
		AppDomain.CurrentDomain.GetAssemblies ()
			.Where (a => a.GetReferencedAssemblies ().Any (r => r.Name == typeof (Nib).Assembly.GetName ().Name))
			.SelectMany (a => a.GetTypes ()).FirstOrDefault (t => t.GetCustomAttribute<RegisterAttribute> ()?.Name == name)
			?? typeof (Nib).Assembly.GetType ("AppKit." + name);

	// An outlet or keyed part: the property of that name, or of that name capitalized, up the class tree.
	static void Set (NSObject target, string name, NSObject value)
	{
		const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (var type = target.GetType (); type != null; type = type.BaseType) {
			var property = type.GetProperty (name, flags) ?? type.GetProperty (char.ToUpper (name[0]) + name[1..], flags);
			if (property?.CanWrite == true) {
				property.SetValue (target, value);
				return;
			}
		}
	}
}

public class NSWindow : NSObject
{
	public NSWindow (nint handle) : base (handle) { }
	public NSWindow (NSCoder coder) : base (coder) => Title = coder.Decode ("title");
	public string Title { get; set; }
	public NSView ContentView { get; set; }
	public void MakeKeyAndOrderFront (NSObject sender) => NSApplication.SharedApplication.Windows.Add (NSApplication.SharedApplication.KeyWindow = this);
}

public class NSWindowController : NSObject
{
	readonly string windowNibName;
	NSWindow window;
	public NSWindowController (nint handle) : base (handle) { }
	public NSWindowController (NSCoder coder) : base (coder) { }
	public NSWindowController (string windowNibName) => this.windowNibName = windowNibName;

	// The nib is loaded when the window is first asked for.
	public NSWindow Window {
		get {
			if (window == null && windowNibName != null) {
				Nib.Load (windowNibName, this);
				WindowDidLoad ();
			}
			return window;
		}
		set => window = value;
	}

	public virtual void WindowDidLoad () { }
	public void ShowWindow (NSObject sender) => Window.MakeKeyAndOrderFront (sender);
}

public class NSMenu : NSObject
{
	readonly List<NSMenuItem> items = new ();
	public NSMenu (NSCoder coder) : base (coder) { }
	public NSMenuItem[] Items => items.ToArray ();
	public void AddItem (NSMenuItem newItem) => items.Add (newItem);
}

public class NSMenuItem : NSObject
{
	public NSMenuItem (NSCoder coder) : base (coder) => Title = coder.Decode ("title");
	public string Title { get; set; }
	public Selector Action { get; set; }
	public NSObject Target { get; set; }
	public NSMenu Submenu { get; set; }
}

public class NSView : NSObject
{
	readonly List<NSView> subviews = new ();
	internal string[] DraggedTypes = [];
	public NSView (nint handle) : base (handle) { }
	public NSView (NSCoder coder) : base (coder) => Frame = coder.DecodeRect ("frame");
	public CGRect Frame { get; set; }
	public CGRect Bounds => new (0, 0, Frame.Width, Frame.Height);
	public bool Hidden { get; set; }
	public NSView[] Subviews => subviews.ToArray ();
	public void AddSubview (NSView aView) => subviews.Add (aView);
	public void RegisterForDraggedTypes (string[] newTypes) => DraggedTypes = newTypes;
	public virtual void DrawRect (CGRect dirtyRect) { }
	public virtual NSDragOperation DraggingEntered (NSDraggingInfo sender) => NSDragOperation.None;
	public virtual bool PerformDragOperation (NSDraggingInfo sender) => false;
	internal IEnumerable<NSView> All () => Subviews.SelectMany (view => view.All ()).Prepend (this);

	// What a person sees of this view, unless it is hidden: its class, the text its DrawRect draws,
	// what else it shows, then its subviews.
	internal void Print (string indent)
	{
		if (Hidden)
			return;
		var context = NSGraphicsContext.CurrentContext = new NSGraphicsContext ();
		DrawRect (Bounds);
		NSGraphicsContext.CurrentContext = null;
		Console.WriteLine (indent + GetType ().Name);
		foreach (var line in context.Drawn.Where (d => d.Text != null).Select (d => $"\"{d.Text}\" at {d.Elements[0].Points[0].X},{d.Elements[0].Points[0].Y}").Concat (Describe ()))
			Console.WriteLine (indent + "  " + line);
		foreach (var view in subviews)
			view.Print (indent + "  ");
	}

	internal virtual IEnumerable<string> Describe () => [];
}

public class NSTextField : NSView
{
	public NSTextField (NSCoder coder) : base (coder) => StringValue = (string) coder.Element.Element ("textFieldCell")?.Attribute ("title") ?? "";
	public string StringValue { get; set; }
	/// <summary>
	/// Unlike AppKit's text field, which draws through its cell with its own font, colour and
	/// inset, this stub records the plain string at the view's origin with no attributes.
	/// </summary>
	public override void DrawRect (CGRect dirtyRect) => new NSString (StringValue).DrawString (new CGPoint (0, 0), null);
}

public class NSScrollView : NSView
{
	NSScrollerStyle scrollerStyle;
	public NSScrollView (nint handle) : base (handle) { }
	public NSScrollView (NSCoder coder) : base (coder) { }

	// Every change is told to the observers of "scrollerStyle".
	public NSScrollerStyle ScrollerStyle {
		get => scrollerStyle;
		set {
			scrollerStyle = value;
			DidChangeValue ("scrollerStyle");
		}
	}

	internal override IEnumerable<string> Describe () => [$"{ScrollerStyle} scrollers"];
}

public class NSTableColumn : NSObject
{
	public NSTableColumn (NSCoder coder) : base (coder) { }
}

public class NSTableViewDataSource : NSObject
{
	public virtual nint GetRowCount (NSTableView tableView) => 0;
	public virtual NSObject GetObjectValue (NSTableView tableView, NSTableColumn tableColumn, nint row) => null;
}

public class NSTableView : NSView
{
	readonly List<NSTableColumn> columns = new ();
	string[] rows = [];
	public NSTableView (nint handle) : base (handle) { }
	public NSTableView (NSCoder coder) : base (coder) { }
	public NSTableViewDataSource DataSource { get; set; }
	public nfloat RowHeight { get; set; }
	public void AddColumn (NSTableColumn tableColumn) => columns.Add (tableColumn);

	// Asks the data source for the row count and each row's value in every column.
	public void ReloadData () => rows = Enumerable.Range (0, (int) DataSource.GetRowCount (this))
		.Select (row => string.Join (" | ", columns.Select (column => DataSource.GetObjectValue (this, column, row)))).ToArray ();
	internal override IEnumerable<string> Describe () => rows.Length == 0 ? ["no rows"] : rows.Select ((row, i) => $"row {i + 1}: {row}");
}

public class NSPasteboard : NSObject
{
	public static readonly NSString NSFilenamesType = new ("NSFilenamesPboardType");
	readonly Dictionary<string, NSObject> lists = new ();
	public string[] Types => lists.Keys.ToArray ();
	public NSObject GetPropertyListForType (string type) => lists.GetValueOrDefault (type);

	public bool SetPropertyListForType (NSObject plist, string type)
	{
		lists[type] = plist;
		return true;
	}
}

public class NSDraggingInfo
{
	public NSPasteboard DraggingPasteboard { get; init; }
}

public static class NSStringAttributeKey
{
	public static readonly NSString Font = new ("NSFont");
	public static readonly NSString ForegroundColor = new ("NSColor");
}

// Finds no installed font, so text is drawn in the system font.
public class NSFont : NSObject
{
	public static NSFont FromFontName (string fontName, nfloat fontSize) => null;
}

public class NSColor (nfloat white, nfloat alpha) : NSObject
{
	public nfloat WhiteComponent => white;
	public nfloat AlphaComponent => alpha;
	public static NSColor White => new (1, 1);
	/// <summary>
	/// Here both give the same grey object, whereas AppKit makes the calibrated colour and the
	/// device colour in different colour spaces.
	/// </summary>
	public static NSColor FromCalibratedWhite (nfloat white, nfloat alpha) => new (white, alpha);
	public static NSColor FromDeviceWhite (nfloat white, nfloat alpha) => new (white, alpha);
	public void Set () => NSGraphicsContext.CurrentContext.FillColor = NSGraphicsContext.CurrentContext.StrokeColor = this;
	public void SetFill () => NSGraphicsContext.CurrentContext.FillColor = this;
}

// A fill, stroke or text left in a graphics context: the path's elements (M, L, C, Z) with their points
// in the context's space, its winding rule, the colour, and the text drawn.
public record Drawing (string Operation, NSColor Color, NSWindingRule WindingRule, (char Kind, CGPoint[] Points)[] Elements, string Text);

public class NSGraphicsContext : NSObject
{
	internal NSColor FillColor, StrokeColor;
	/// <summary>
	/// AppKit keeps a current context for each thread, but this stub keeps one static context for
	/// the whole process.
	/// </summary>
	public static NSGraphicsContext CurrentContext { get; set; }
	public CGContext GraphicsPort { get; } = new ();
	public List<Drawing> Drawn { get; } = new ();

	internal void Record (string operation, NSColor color, NSWindingRule rule, IEnumerable<(char Kind, CGPoint[] Points)> elements, string text = null) =>
		Drawn.Add (new Drawing (operation, color, rule, elements.Select (e => (e.Kind, e.Points.Select (GraphicsPort.Transform).ToArray ())).ToArray (), text));
}

public class NSBezierPath : NSObject
{
	const float Kappa = 0.5523f;
	readonly List<(char Kind, CGPoint[] Points)> elements = new ();
	public nfloat LineWidth { get; set; } = 1;
	public nfloat MiterLimit { get; set; } = 10;
	public NSWindingRule WindingRule { get; set; }
	public void MoveTo (CGPoint point) => elements.Add (('M', [point]));
	public void LineTo (CGPoint point) => elements.Add (('L', [point]));
	public void CurveTo (CGPoint endPoint, CGPoint controlPoint1, CGPoint controlPoint2) => elements.Add (('C', [controlPoint1, controlPoint2, endPoint]));
	public void ClosePath () => elements.Add (('Z', []));
	public void Fill () => NSGraphicsContext.CurrentContext.Record ("fill", NSGraphicsContext.CurrentContext.FillColor, WindingRule, elements);
	/// <summary>
	/// Unlike AppKit, this stub records no LineWidth or MiterLimit with the stroke, so those
	/// settings leave no trace in Drawn.
	/// </summary>
	public void Stroke () => NSGraphicsContext.CurrentContext.Record ("stroke", NSGraphicsContext.CurrentContext.StrokeColor, WindingRule, elements);

	public static void FillRect (CGRect rect)
	{
		var path = new NSBezierPath ();
		path.MoveTo (new CGPoint (rect.X, rect.Y));
		path.LineTo (new CGPoint (rect.X + rect.Width, rect.Y));
		path.LineTo (new CGPoint (rect.X + rect.Width, rect.Y + rect.Height));
		path.LineTo (new CGPoint (rect.X, rect.Y + rect.Height));
		path.ClosePath ();
		path.Fill ();
	}

	// Four quarter curves, counterclockwise from the right.
	public static NSBezierPath FromOvalInRect (CGRect rect)
	{
		var path = new NSBezierPath ();
		int[] x = [1, 0, -1, 0, 1], y = [0, 1, 0, -1, 0];
		CGPoint At (float u, float v) => new (rect.X + rect.Width * (1 + u) / 2, rect.Y + rect.Height * (1 + v) / 2);
		path.MoveTo (At (1, 0));
		for (int i = 0; i < 4; i++)
			path.CurveTo (At (x[i + 1], y[i + 1]), At (x[i] - Kappa * y[i], y[i] + Kappa * x[i]), At (x[i + 1] + Kappa * y[i + 1], y[i + 1] - Kappa * x[i + 1]));
		path.ClosePath ();
		return path;
	}
}

public class NSImage : NSObject
{
	readonly NSGraphicsContext context = new ();
	NSGraphicsContext before;
	public NSImage (CGSize size) => Size = size;
	public CGSize Size { get; set; }

	// Makes the image's graphics context current, until UnlockFocus puts back the one before.
	public void LockFocus ()
	{
		before = NSGraphicsContext.CurrentContext;
		NSGraphicsContext.CurrentContext = context;
	}

	public void UnlockFocus () => NSGraphicsContext.CurrentContext = before;
}

// Asks Finder, which here prints the request and answers yes.
public class NSWorkspace : NSObject
{
	public static NSWorkspace SharedWorkspace { get; } = new ();

	public bool SelectFile (string fullPath, string rootFullPath)
	{
		Console.WriteLine ($"Finder: reveal {fullPath} in {rootFullPath}");
		return true;
	}

	public bool OpenFile (string fullPath)
	{
		Console.WriteLine ($"Finder: open {fullPath}");
		return true;
	}
}
