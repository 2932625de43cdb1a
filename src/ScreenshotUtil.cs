/*
 * Saves a WPF element as a PNG file: it lays the element out unscaled at its desired size, renders
 * it into a 96 DPI bitmap sized to include its margins, writes that with a PNG encoder over any
 * existing file, and then restores the original layout transform and layout. A null element writes
 * nothing.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace SelsaVan
{
	public static class ScreenshotUtil
	{

		public static void ExportElementToPng(FrameworkElement element, string filename)
		{
			if (element == null)
				return;
			Transform transform = element.LayoutTransform;
			element.LayoutTransform = new ScaleTransform(1, 1);
			Size size = new Size(double.PositiveInfinity, double.PositiveInfinity);
			element.Measure(size);
			element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
			// Margins are added to the size: a 200 by 100 element with 10-unit margins gives a 220
			// by 120 bitmap.
			double height = (element.ActualHeight + element.Margin.Top + element.Margin.Bottom);
			double width = (element.ActualWidth + element.Margin.Left + element.Margin.Right);
			RenderTargetBitmap bmpCopied = new RenderTargetBitmap((int)width, (int)height, 96, 96, PixelFormats.Default);
			bmpCopied.Render(element);
			using (FileStream stream = new FileStream(filename, FileMode.Create))
			{
				PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
				pngEncoder.Frames.Add(BitmapFrame.Create(bmpCopied));
				pngEncoder.Save(stream);
			}
			element.LayoutTransform = transform;
			element.Measure(size);
			element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
		}
	}
}
