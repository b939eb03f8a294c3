/*
 * Scroll view exposed to native code as ScrollView; both constructors run Initialize, whose body
 * is empty.
 */
using Foundation;
using AppKit;

namespace App.Ui;

// Just a scroll view
[Register("ScrollView")]
public class ScrollContainer : NSScrollView
{
	public ScrollContainer(nint handle) : base(handle) => Initialize();

	[Export("initWithCoder:")]
	public ScrollContainer(NSCoder coder) : base(coder) => Initialize();

	private void Initialize()
	{
	}
}
