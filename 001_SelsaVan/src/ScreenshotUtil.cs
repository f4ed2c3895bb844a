using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelsaVan
{
    /// <summary>Saves what an element shows as a PNG file (the trace panel's chart image).</summary>
    public static class ScreenshotUtil
    {
        public static void ExportElementToPng(UIElement element, string path)
        {
            Size size = element.RenderSize;
            // Drawn through a brush so the element's offset in its parent does not shift the image.
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext dc = visual.RenderOpen())
            {
                dc.DrawRectangle(new VisualBrush(element), null, new Rect(new Point(), size));
            }

            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (FileStream stream = File.Create(path))
            {
                encoder.Save(stream);
            }
        }
    }
}
