/*
 * Tests the Renderer window node by opening a real Windows Forms window and reading the pixels it
 * actually shows on screen. A blue test image checks the Stretch and AspectRatioScale modes, the
 * title and bounds pins, closing the window, and writing back bounds the user gives the window
 * into each node's own pin.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VL.Core;
using VL.Lang.PublicAPI;
using Xunit;
using _VL_OpenCV_.OpenCV.Sink;

namespace VL.OpenCV.Tests
{
    /// <summary>The Renderer opens a real window: run under Xvfb with DESKTOP_SESSION=kde.</summary>
    public class RendererTests
    {
        /// <summary>
        /// Polls for up to 5 seconds. DoEvents lets the window process its messages and paint
        /// between checks. A timeout returns without failing, so the assertion after the call
        /// reports the failure.
        /// </summary>
        static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Converts client coordinates to screen coordinates and copies that single pixel from the
        /// screen, so the check sees what was drawn, not the image data.
        /// </summary>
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
            // The image fills B with 255 in OpenCV's BGR order, so on screen it shows as pure blue
            // in RGB.
            var blue = Color.FromArgb(0, 0, 255);
            // Column 2 at mid height lies inside the image in Stretch mode, but inside the side
            // bar once a square image is fitted into the 300x200 window.
            int left = 2, middle = window.ClientSize.Height / 2;
            PumpUntil(() => ScreenPixel(window, left, middle) == blue);
            Assert.Equal("Test window", window.Text);
            Assert.Equal(new Rectangle(20, 30, 300, 200), window.Bounds);
            Assert.Equal(blue, ScreenPixel(window, left, middle));

            // A square image in a wide window, fitted whole: black bars left and right.
            node.Update(Host.Image(2, 2, 255, 0, 0), "Test window", RendererMode.AspectRatioScale, true, true, true);
            PumpUntil(() => ScreenPixel(window, left, middle) != blue);
            Assert.Equal(Color.FromArgb(0, 0, 0), ScreenPixel(window, left, middle));
            // The centre column still lies on the fitted image, so only the edges turned black.
            Assert.Equal(blue, ScreenPixel(window, window.ClientSize.Width / 2, middle));

            // Closed by the user while bound to the document: the document closes, so the window may close.
            Assert.True(window.ControlBox);
            window.Close();
            Assert.True(window.IsDisposed);
            node.Dispose_();
        }

        [Fact]
        public void EachRendererWritesTheBoundsTheUserGivesItsWindowToItsOwnBoundsPin()
        {
            var contexts = new[] { Host.Context(), Host.Context() };
            var nodes = contexts.Select(context => Renderer_Vh8Admc1X7JNlT49Zm1ydu.Create(new Rectangle(20, 30, 100, 100), false, context)).ToArray();
            foreach (var node in nodes)
                node.Update(Host.Image(2, 2, 255, 0, 0), "Test window", RendererMode.Stretch, true, true, true);
            var moved = new[] { new Rectangle(40, 50, 300, 220), new Rectangle(400, 60, 200, 150) };
            nodes[0].Renderer.Bounds = moved[0];
            nodes[1].Renderer.Bounds = moved[1];

            object PinValue(int i)
            {
                // Pin values are keyed by the node's document id and persistent id together with
                // the pin name. The two contexts have different ids, so each node writes its own
                // entry.
                var key = (new UniqueId(contexts[i].DocumentId, contexts[i].PersistentId), Renderer_Vh8Admc1X7JNlT49Zm1ydu.BoundsPinName);
                return ((Solution)SessionNodes.CurrentSolution).PinValues.TryGetValue(key, out var value) ? value : null;
            }
            // Waits until both pins carry the new bounds, because the nodes write them back
            // asynchronously.
            PumpUntil(() => moved[0].Equals(PinValue(0)) && moved[1].Equals(PinValue(1)));
            Assert.Equal(moved[0], PinValue(0));
            Assert.Equal(moved[1], PinValue(1));
            foreach (var node in nodes)
                node.Dispose_();
        }
    }
}
