using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using VL.Lang.PublicAPI;
using Xunit;
using _VL_OpenCV_.OpenCV.Sink;

namespace VL.OpenCV.Tests
{
    /// <summary>The Renderer opens a real window: run under Xvfb with DESKTOP_SESSION=kde.</summary>
    public class RendererTests
    {
        static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static Color ScreenPixel(Control window, int x, int y)
        {
            using (var bitmap = new Bitmap(1, 1))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.CopyFromScreen(window.PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
                return bitmap.GetPixel(0, 0);
            }
        }

        [Fact]
        public void RendererShowsTheImageReportsItsBoundsAndClosesWithItsDocument()
        {
            var node = Renderer_Vh8Admc1X7JNlT49Zm1ydu.Create(new Rectangle(20, 30, 300, 200), true, Host.Context());
            node.Update(Host.Image(2, 2, 255, 0, 0), "Test window", RendererMode.Stretch, true, true, true);
            var window = node.Renderer;
            var blue = Color.FromArgb(0, 0, 255);
            int left = 2, middle = window.ClientSize.Height / 2;
            PumpUntil(() => ScreenPixel(window, left, middle) == blue);
            Assert.Equal("Test window", window.Text);
            Assert.Equal(new Rectangle(20, 30, 300, 200), window.Bounds);
            Assert.Equal(blue, ScreenPixel(window, left, middle));

            // A square image in a wide window, fitted whole: black bars left and right.
            node.Update(Host.Image(2, 2, 255, 0, 0), "Test window", RendererMode.AspectRatioScale, true, true, true);
            PumpUntil(() => ScreenPixel(window, left, middle) != blue);
            Assert.Equal(Color.FromArgb(0, 0, 0), ScreenPixel(window, left, middle));
            Assert.Equal(blue, ScreenPixel(window, window.ClientSize.Width / 2, middle));

            // Moved by the user: after the throttle the bounds reach the node's Bounds pin.
            var moved = new Rectangle(40, 50, 320, 240);
            window.Bounds = moved;
            PumpUntil(() => ((Solution)SessionNodes.CurrentSolution).PinValues.ContainsValue(moved));
            Assert.True(((Solution)SessionNodes.CurrentSolution).PinValues.ContainsValue(moved));

            // Closed by the user while bound to the document: the document closes, so the window may close.
            Assert.True(window.ControlBox);
            window.Close();
            Assert.True(window.IsDisposed);
            node.Dispose_();
        }
    }
}
