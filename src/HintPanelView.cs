using Foundation;
using AppKit;

namespace App.Ui;

// Panel that asks for files until the first are dropped; its hint is a label in the nib
[Register("HintPanelView")]
public class HintPanelView : NSView
{
	public HintPanelView(nint handle) : base(handle) => Initialize();

	[Export("initWithCoder:")]
	public HintPanelView(NSCoder coder) : base(coder) => Initialize();

	private void Initialize()
	{
	}
}
