// Stand-in for Apple's Foundation bindings, for machines without macOS: only the members the program calls.
// Objects live in memory; NSLocale hands on to .NET's CultureInfo; the bundle holds no translations.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using AppKit;
using CoreGraphics;
using ObjCRuntime;

namespace Foundation;

public class RegisterAttribute (string name) : Attribute
{
	public string Name => name;
}

public class ExportAttribute (string selector) : Attribute
{
	public string Selector => selector;
}

public class OutletAttribute : Attribute { }

public enum NSKeyValueObservingOptions { New = 1, Old = 2 }

public class NSObservedChange { }

public class NSObject : IDisposable
{
	readonly List<(string Key, Action<NSObservedChange> Observer)> observers = new ();
	nint handle;
	public NSObject () { }
	public NSObject (nint handle) { }
	public NSObject (NSCoder coder) { }

	// A handle that leads back to this object.
	public nint Handle => handle != 0 ? handle : handle = GCHandle.ToIntPtr (GCHandle.Alloc (this));

	internal MethodInfo Responder (string selector) =>
		GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault (m => m.GetCustomAttribute<ExportAttribute> ()?.Selector == selector);

	public bool RespondsToSelector (Selector sel) => Responder (sel.Name) != null;

	public IDisposable AddObserver (string key, NSKeyValueObservingOptions options, Action<NSObservedChange> observer)
	{
		var entry = (key, observer);
		observers.Add (entry);
		return new Observation (() => observers.Remove (entry));
	}

	public void DidChangeValue (string forKey)
	{
		foreach (var (key, observer) in observers.ToArray ())
			if (key == forKey)
				observer (new NSObservedChange ());
	}

	// Lets go of the handle; the object itself stays usable in memory.
	public void Dispose ()
	{
		if (handle != 0)
			GCHandle.FromIntPtr (handle).Free ();
		handle = 0;
	}

	sealed class Observation (Action remove) : IDisposable
	{
		public void Dispose () => remove ();
	}
}

// Decodes one object of a nib: the element of the .xib that describes it.
public class NSCoder : NSObject
{
	internal readonly XElement Element;
	internal NSCoder (XElement element) => Element = element;
	internal string Decode (string attribute) => (string) Element.Attribute (attribute);

	public CGRect DecodeRect (string key)
	{
		var rect = Element.Elements ("rect").FirstOrDefault (r => (string) r.Attribute ("key") == key);
		nfloat Value (string name) => (nfloat) (double) rect.Attribute (name);
		return rect == null ? default : new CGRect (Value ("x"), Value ("y"), Value ("width"), Value ("height"));
	}
}

public class NSNotification : NSObject { }

public class NSString : NSObject
{
	readonly string value;
	public NSString (string value) => this.value = value;
	public static implicit operator string (NSString text) => text.value;
	public override string ToString () => value;

	[Export ("capitalizedStringWithLocale:")]
	public NSString Capitalize (NSLocale locale) => new (locale.Culture.TextInfo.ToTitleCase (value));

	// Recorded in the current graphics context instead of painted.
	public void DrawString (CGPoint point, NSDictionary attributes) =>
		NSGraphicsContext.CurrentContext.Record ("text", attributes?[NSStringAttributeKey.ForegroundColor] as NSColor, default, [('M', [point])], value);
}

public class NSArray : NSObject
{
	readonly NSObject[] items;
	NSArray (NSObject[] items) => this.items = items;
	public static NSArray FromStrings (params string[] items) => new (items.Select (item => new NSString (item)).ToArray ());

	public static string[] StringArrayFromHandle (nint handle) =>
		((NSArray) GCHandle.FromIntPtr (handle).Target).items.Select (item => item.ToString ()).ToArray ();
}

public class NSDictionary : NSObject
{
	readonly Dictionary<NSObject, NSObject> items = new ();

	public NSObject this[NSObject key] {
		get => items.GetValueOrDefault (key);
		set => items[key] = value;
	}
}

public class NSMutableDictionary : NSDictionary { }

public class NSBundle : NSObject
{
	public static NSBundle MainBundle { get; } = new ();

	// No translations: the value given, else the key itself.
	public string LocalizedString (string key, string value, string table) => string.IsNullOrEmpty (value) ? key : value;
}

public class NSLocale : NSObject
{
	internal readonly CultureInfo Culture;
	NSLocale (CultureInfo culture) => Culture = culture;

	// Apple's identifiers join with "_" where .NET's join with "-".
	public NSLocale (string identifier) : this (CultureInfo.GetCultureInfo (identifier.Replace ('_', '-'))) { }
	public static NSLocale CurrentLocale => new (CultureInfo.CurrentCulture);
	public static string[] PreferredLanguages => [CultureInfo.CurrentUICulture.Name];

	// The identifier's name in this locale's language.
	public string GetIdentifierDisplayName (string identifier)
	{
		var before = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = Culture;
		try {
			return new NSLocale (identifier).Culture.DisplayName;
		} finally {
			CultureInfo.CurrentUICulture = before;
		}
	}
}
