/*
 * Draws small vector icons into offscreen AppKit images. Each Create method makes a fixed-size
 * image (22 or 14 points), locks focus so drawing goes into it, flips the y axis, calls the
 * matching Draw method and unlocks focus. The Draw methods only paint into whatever graphics
 * context is current when they are called, and they take their colors from the caller. The color
 * helpers return white, an opaque light gray and two translucent blacks.
 */
using System;

namespace App.Ui
{
	public static class IconRenderer
	{
		public static AppKit.NSImage CreatePencilIcon(AppKit.NSColor color)
		{
			AppKit.NSImage image = new AppKit.NSImage(new CoreGraphics.CGSize(22, 22));
			image.LockFocus();
			CoreGraphics.CGContext context = AppKit.NSGraphicsContext.CurrentContext.GraphicsPort;
			// Translating by the height and then scaling y by -1 maps a path point (x, y) to (x,
			// 22 - y), so y grows downward from the top edge; a point at y = 0 lands on the top
			// row. Swapping the two calls would push the drawing out of the image.
			context.TranslateCTM(0, 22);
			context.ScaleCTM(1, -1);
			DrawPencil(color);
			// Every LockFocus needs this matching call before the image is returned, or later
			// drawing would keep going into this image.
			image.UnlockFocus();
			return image;
		}
		public static AppKit.NSImage CreateAlertIcon(AppKit.NSColor color)
		{
			AppKit.NSImage image = new AppKit.NSImage(new CoreGraphics.CGSize(22, 22));
			image.LockFocus();
			CoreGraphics.CGContext context = AppKit.NSGraphicsContext.CurrentContext.GraphicsPort;
			context.TranslateCTM(0, 22);
			context.ScaleCTM(1, -1);
			DrawAlert(color);
			image.UnlockFocus();
			return image;
		}
		public static AppKit.NSImage CreatePlayBadgeIcon(AppKit.NSColor backgroundColor, AppKit.NSColor foregroundColor)
		{
			AppKit.NSImage image = new AppKit.NSImage(new CoreGraphics.CGSize(14, 14));
			image.LockFocus();
			CoreGraphics.CGContext context = AppKit.NSGraphicsContext.CurrentContext.GraphicsPort;
			// Same flip as the 22-point icons, using 14 as the height, so (x, y) maps to (x, 14 -
			// y).
			context.TranslateCTM(0, 14);
			context.ScaleCTM(1, -1);
			DrawPlayBadge(backgroundColor, foregroundColor);
			image.UnlockFocus();
			return image;
		}
		public static AppKit.NSImage CreateBrandIcon(AppKit.NSColor color)
		{
			AppKit.NSImage image = new AppKit.NSImage(new CoreGraphics.CGSize(14, 14));
			image.LockFocus();
			CoreGraphics.CGContext context = AppKit.NSGraphicsContext.CurrentContext.GraphicsPort;
			context.TranslateCTM(0, 14);
			context.ScaleCTM(1, -1);
			DrawBrand(color);
			image.UnlockFocus();
			return image;
		}
		/// <summary>
		/// Shorthand that keeps the long path listings readable.
		/// </summary>
		private static CoreGraphics.CGPoint Pt(float x, float y)
		{
			return new CoreGraphics.CGPoint(x, y);
		}
		/// <summary>
		/// Builds three closed subpaths: a pencil shape, an outer circle of radius 11 centred at
		/// (11, 11) and an inner circle of radius 9. Each circle uses four curves whose control
		/// points sit about 0.552 × radius from each endpoint, for example 11 - 4.93 = 6.07.
		/// </summary>
		public static void DrawPencil(AppKit.NSColor color)
		{
			AppKit.NSBezierPath path = new AppKit.NSBezierPath();
			path.MoveTo(Pt(10f, 12.59f));
			path.LineTo(Pt(6.63f, 9.22f));
			path.LineTo(Pt(5.21f, 10.63f));
			path.LineTo(Pt(9.37f, 14.79f));
			path.LineTo(Pt(9.39f, 14.77f));
			path.CurveTo(Pt(10f, 15f), Pt(9.56f, 14.91f), Pt(9.77f, 15f));
			path.CurveTo(Pt(10.61f, 14.77f), Pt(10.23f, 15f), Pt(10.44f, 14.91f));
			path.LineTo(Pt(10.63f, 14.79f));
			path.LineTo(Pt(17.29f, 8.13f));
			path.LineTo(Pt(15.87f, 6.72f));
			path.LineTo(Pt(10f, 12.59f));
			path.LineTo(Pt(10f, 12.59f));
			path.ClosePath();
			path.MoveTo(Pt(11f, 0f));
			path.CurveTo(Pt(0f, 11f), Pt(4.93f, 0f), Pt(0f, 4.92f));
			path.CurveTo(Pt(11f, 22f), Pt(0f, 17.08f), Pt(4.93f, 22f));
			path.CurveTo(Pt(22f, 11f), Pt(17.08f, 22f), Pt(22f, 17.08f));
			path.CurveTo(Pt(11f, 0f), Pt(22f, 4.92f), Pt(17.08f, 0f));
			path.LineTo(Pt(11f, 0f));
			path.ClosePath();
			path.MoveTo(Pt(11f, 20f));
			path.CurveTo(Pt(2f, 11f), Pt(6.03f, 20f), Pt(2f, 15.97f));
			path.CurveTo(Pt(11f, 2f), Pt(2f, 6.03f), Pt(6.03f, 2f));
			path.CurveTo(Pt(20f, 11f), Pt(15.97f, 2f), Pt(20f, 6.03f));
			path.CurveTo(Pt(11f, 20f), Pt(20f, 15.97f), Pt(15.97f, 20f));
			path.LineTo(Pt(11f, 20f));
			path.ClosePath();
			path.MiterLimit = 4;
			// With even-odd filling, a point in the ring lies inside one subpath and is filled. A
			// point inside the inner circle but off the pencil lies inside two and stays empty. A
			// pencil point such as (17.29, 8.13) is about 6.9 from the centre, so it lies inside
			// three subpaths and is filled.
			path.WindingRule = AppKit.NSWindingRule.EvenOdd;
			color.SetFill();
			path.Fill();
		}
		/// <summary>
		/// Uses the same two-circle ring as DrawPencil, filled even-odd, around a 2×6 bar (y 6 to
		/// 12) and a 2×2 square (y 14 to 16). Through CreateAlertIcon's flip, the bar appears above
		/// the square.
		/// </summary>
		public static void DrawAlert(AppKit.NSColor color)
		{
			AppKit.NSBezierPath path = new AppKit.NSBezierPath();
			path.MoveTo(Pt(10f, 12f));
			path.LineTo(Pt(12f, 12f));
			path.LineTo(Pt(12f, 6f));
			path.LineTo(Pt(10f, 6f));
			path.LineTo(Pt(10f, 12f));
			path.LineTo(Pt(10f, 12f));
			path.ClosePath();
			path.MoveTo(Pt(10f, 16f));
			path.LineTo(Pt(12f, 16f));
			path.LineTo(Pt(12f, 14f));
			path.LineTo(Pt(10f, 14f));
			path.LineTo(Pt(10f, 16f));
			path.LineTo(Pt(10f, 16f));
			path.ClosePath();
			path.MoveTo(Pt(11f, 0f));
			path.CurveTo(Pt(0f, 11f), Pt(4.93f, 0f), Pt(0f, 4.92f));
			path.CurveTo(Pt(11f, 22f), Pt(0f, 17.08f), Pt(4.93f, 22f));
			path.CurveTo(Pt(22f, 11f), Pt(17.08f, 22f), Pt(22f, 17.08f));
			path.CurveTo(Pt(11f, 0f), Pt(22f, 4.92f), Pt(17.08f, 0f));
			path.LineTo(Pt(11f, 0f));
			path.ClosePath();
			path.MoveTo(Pt(11f, 20f));
			path.CurveTo(Pt(2f, 11f), Pt(6.03f, 20f), Pt(2f, 15.97f));
			path.CurveTo(Pt(11f, 2f), Pt(2f, 6.03f), Pt(6.03f, 2f));
			path.CurveTo(Pt(20f, 11f), Pt(15.97f, 2f), Pt(20f, 6.03f));
			path.CurveTo(Pt(11f, 20f), Pt(20f, 15.97f), Pt(15.97f, 20f));
			path.LineTo(Pt(11f, 20f));
			path.ClosePath();
			path.MiterLimit = 4f;
			path.WindingRule = AppKit.NSWindingRule.EvenOdd;
			color.SetFill();
			path.Fill();
		}
		/// <summary>
		/// Fills a 14-point circle first and then the triangle, so the later fill paints over the
		/// background. The triangle has its vertical edge at x = 4 and its tip at (12, 7), centred
		/// on y = 7.
		/// </summary>
		public static void DrawPlayBadge(AppKit.NSColor backgroundColor, AppKit.NSColor foregroundColor)
		{
			AppKit.NSBezierPath circle = AppKit.NSBezierPath.FromOvalInRect(new CoreGraphics.CGRect(0, 0, 14, 14));
			backgroundColor.SetFill();
			circle.Fill();
			AppKit.NSBezierPath triangle = new AppKit.NSBezierPath();
			triangle.MoveTo(Pt(4f, 3f));
			triangle.LineTo(Pt(4f, 11f));
			triangle.LineTo(Pt(12f, 7f));
			triangle.ClosePath();
			foregroundColor.SetFill();
			triangle.Fill();
		}
		/// <summary>
		/// The path coordinates span roughly 0 to 125 across and 0 to 175 up. The transforms map
		/// (x, y) to (2.32 + 0.078x, 0.2 + 0.078y), since 0.78 × 0.1 = 0.078. A height of 174.67
		/// becomes about 13.82, and a width of 124.3 reaches about 12.0, which fits the 14-point
		/// image.
		/// </summary>
		public static void DrawBrand(AppKit.NSColor color)
		{
			CoreGraphics.CGContext context = AppKit.NSGraphicsContext.CurrentContext.GraphicsPort;
			// Saving and restoring the state keeps this scaling from reaching later drawing, so
			// the caller's flip is back in place afterward.
			context.SaveState();
			context.TranslateCTM(2.32f, 0.2f);
			context.ScaleCTM(0.78f, 0.78f);
			context.ScaleCTM(0.1f, 0.1f);
			AppKit.NSBezierPath path = new AppKit.NSBezierPath();
			path.MoveTo(Pt(114.99f, 29.7f));
			path.CurveTo(Pt(80.95f, 2.6f), Pt(107.43f, 13.34f), Pt(92.45f, 4.97f));
			path.CurveTo(Pt(18.23f, 13.89f), Pt(53.24f, -3.16f), Pt(32.16f, 0.67f));
			path.CurveTo(Pt(0.86f, 78.87f), Pt(-5.36f, 36.3f), Pt(0.59f, 77.15f));
			path.CurveTo(Pt(4.41f, 81.48f), Pt(1.12f, 80.57f), Pt(2.75f, 81.76f));
			path.CurveTo(Pt(7.02f, 77.93f), Pt(6.11f, 81.22f), Pt(7.28f, 79.63f));
			path.CurveTo(Pt(22.54f, 18.39f), Pt(6.95f, 77.54f), Pt(1.31f, 38.54f));
			path.CurveTo(Pt(79.68f, 8.7f), Pt(34.9f, 6.68f), Pt(54.14f, 3.42f));
			path.CurveTo(Pt(109.32f, 32.32f), Pt(89.69f, 10.77f), Pt(102.74f, 18.07f));
			path.CurveTo(Pt(97.46f, 104.69f), Pt(117.64f, 50.31f), Pt(113.54f, 75.33f));
			path.CurveTo(Pt(89.67f, 126.52f), Pt(93.07f, 112.72f), Pt(91.41f, 119.42f));
			path.CurveTo(Pt(79.1f, 156.24f), Pt(87.74f, 134.39f), Pt(85.56f, 143.3f));
			path.CurveTo(Pt(49.33f, 168.34f), Pt(75.27f, 163.89f), Pt(62.22f, 169.22f));
			path.CurveTo(Pt(23.8f, 150.62f), Pt(43.36f, 167.94f), Pt(28.94f, 165.45f));
			path.CurveTo(Pt(15.3f, 113.85f), Pt(17.79f, 140.08f), Pt(10.16f, 120.77f));
			path.CurveTo(Pt(31.2f, 111.79f), Pt(18.26f, 109.85f), Pt(25.65f, 110.56f));
			path.CurveTo(Pt(35.14f, 122.36f), Pt(32.55f, 112.6f), Pt(34.17f, 118.7f));
			path.CurveTo(Pt(47.32f, 140.34f), Pt(37.45f, 131.09f), Pt(40.18f, 140.88f));
			path.CurveTo(Pt(62.52f, 134.1f), Pt(47.76f, 140.37f), Pt(58.29f, 141.24f));
			path.CurveTo(Pt(57.12f, 109.3f), Pt(65.85f, 128.48f), Pt(64.08f, 120.34f));
			path.CurveTo(Pt(69.89f, 75.46f), Pt(62.57f, 104.06f), Pt(76.47f, 88.86f));
			path.CurveTo(Pt(52.88f, 65.47f), Pt(67.85f, 71.28f), Pt(61.23f, 65.47f));
			path.LineTo(Pt(52.66f, 65.47f));
			path.CurveTo(Pt(36.07f, 75.79f), Pt(47.95f, 65.53f), Pt(41.61f, 67.53f));
			path.CurveTo(Pt(34.9f, 45.09f), Pt(33.59f, 68.19f), Pt(30.52f, 55.01f));
			path.CurveTo(Pt(48.54f, 33.55f), Pt(37.37f, 39.48f), Pt(41.83f, 35.7f));
			path.CurveTo(Pt(79.98f, 39.37f), Pt(53.53f, 31.93f), Pt(70.25f, 30.34f));
			path.CurveTo(Pt(85.48f, 77.4f), Pt(87.91f, 46.72f), Pt(89.75f, 59.51f));
			path.CurveTo(Pt(87.78f, 81.16f), Pt(85.08f, 79.08f), Pt(86.12f, 80.75f));
			path.CurveTo(Pt(91.55f, 78.86f), Pt(89.47f, 81.58f), Pt(91.13f, 80.52f));
			path.CurveTo(Pt(84.24f, 34.81f), Pt(96.38f, 58.62f), Pt(93.93f, 43.8f));
			path.CurveTo(Pt(46.65f, 27.62f), Pt(71.41f, 22.94f), Pt(51.33f, 26.13f));
			path.CurveTo(Pt(29.18f, 42.6f), Pt(38.25f, 30.32f), Pt(32.38f, 35.36f));
			path.CurveTo(Pt(32.69f, 84.5f), Pt(21.56f, 59.88f), Pt(32.22f, 83.51f));
			path.CurveTo(Pt(35.52f, 86.32f), Pt(33.19f, 85.61f), Pt(34.3f, 86.32f));
			path.CurveTo(Pt(38.35f, 84.51f), Pt(36.73f, 86.32f), Pt(37.84f, 85.61f));
			path.CurveTo(Pt(52.74f, 71.71f), Pt(42.16f, 76.21f), Pt(47.13f, 71.79f));
			path.LineTo(Pt(52.87f, 71.71f));
			path.CurveTo(Pt(64.28f, 78.21f), Pt(58.17f, 71.71f), Pt(62.98f, 75.53f));
			path.CurveTo(Pt(51.03f, 106.42f), Pt(69.09f, 88.01f), Pt(56.35f, 101.89f));
			path.CurveTo(Pt(50.46f, 110.52f), Pt(49.83f, 107.44f), Pt(49.58f, 109.2f));
			path.CurveTo(Pt(57.14f, 130.92f), Pt(59.13f, 123.43f), Pt(58.37f, 128.84f));
			path.CurveTo(Pt(47.33f, 134.13f), Pt(54.97f, 134.6f), Pt(47.94f, 134.13f));
			path.CurveTo(Pt(41.15f, 120.76f), Pt(44.72f, 134.08f), Pt(42.51f, 125.85f));
			path.CurveTo(Pt(32.7f, 105.75f), Pt(39.18f, 113.28f), Pt(37.46f, 106.82f));
			path.CurveTo(Pt(10.29f, 110.14f), Pt(21.81f, 103.28f), Pt(14.26f, 104.77f));
			path.CurveTo(Pt(18.15f, 153.18f), Pt(1.09f, 122.56f), Pt(16.59f, 150.56f));
			path.CurveTo(Pt(48.93f, 174.55f), Pt(22.46f, 165.75f), Pt(33.67f, 173.53f));
			path.CurveTo(Pt(52.23f, 174.66f), Pt(50.04f, 174.63f), Pt(51.14f, 174.67f));
			path.CurveTo(Pt(84.69f, 159.02f), Pt(66.69f, 174.66f), Pt(80.02f, 168.36f));
			path.CurveTo(Pt(95.75f, 128f), Pt(91.46f, 145.46f), Pt(93.74f, 136.19f));
			path.CurveTo(Pt(102.94f, 107.68f), Pt(97.45f, 121.03f), Pt(98.94f, 115f));
			path.CurveTo(Pt(114.99f, 29.7f), Pt(120.24f, 76.08f), Pt(124.3f, 49.84f));
			path.ClosePath();
			path.MiterLimit = 4f;
			// The width is scaled by the transform too, so 7 path units become about 0.55 points;
			// stroking after filling thickens the outline by half of that on each side.
			path.LineWidth = 7f;
			// Set applies the color to both fill and stroke, which this path needs because it is
			// both filled and stroked.
			color.Set();
			path.Fill();
			path.Stroke();
			context.RestoreState();
		}
		public static AppKit.NSColor WhiteColor()
		{
			return AppKit.NSColor.White;
		}
		public static AppKit.NSColor DarkGrayColor()
		{
			// Black at 25% alpha; GrayColor below is black at 50% alpha.
			return AppKit.NSColor.FromDeviceWhite(0, 0.25f);
		}
		public static AppKit.NSColor LightGrayColor()
		{
			return AppKit.NSColor.FromCalibratedWhite(0.7019608f, 1);
		}
		public static AppKit.NSColor GrayColor()
		{
			return AppKit.NSColor.FromDeviceWhite(0, 0.5f);
		}
	}
}
