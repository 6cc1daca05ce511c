using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reactive.Subjects;
using System.Windows.Forms;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace VL.OpenCV
{
    /// <summary>
    /// The window of the Renderer node: shows the latest image, fitted into the window as the RendererMode says, under
    /// its title, with the image's size and type as info text on demand and the cursor hidden over it on demand. It lives
    /// on the thread that made it and paints when that thread's messages are pumped. Moving or resizing it is reported
    /// on BoundsChanged.
    /// </summary>
    public sealed class Renderer : Form
    {
        readonly Subject<System.Drawing.Rectangle> boundsChanged = new Subject<System.Drawing.Rectangle>();
        CvImage image;
        Bitmap bitmap;
        string info = "";
        RendererMode rendererMode;
        bool showText, showCursor = true, cursorHidden;

        public Renderer()
        {
            BackColor = Color.Black;
            DoubleBuffered = true;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new System.Drawing.Size(640, 480);
        }

        /// <summary>The window's bounds after every move or resize.</summary>
        public IObservable<System.Drawing.Rectangle> BoundsChanged => boundsChanged;

        /// <summary>The image shown: copied into the window's bitmap at once, so the image may change or go afterwards.</summary>
        public CvImage Image
        {
            get => image;
            set
            {
                image = value;
                if (IsDisposed || !Visible)
                    return;
                bitmap?.Dispose();
                bitmap = ToBitmap(value?.Mat);
                info = bitmap is null ? "" : $"{value.Mat.Width} x {value.Mat.Height} {value.Mat.Type()}";
                Invalidate();
            }
        }

        public RendererMode RendererMode
        {
            get => rendererMode;
            set { rendererMode = value; Invalidate(); }
        }

        public string Title
        {
            get => Text;
            set => Text = value;
        }

        /// <summary>Whether the info text (size and type of the image) is drawn in the top left corner.</summary>
        public bool ShowText
        {
            get => showText;
            set { showText = value; Invalidate(); }
        }

        /// <summary>Whether the cursor shows while it is over the window.</summary>
        public bool ShowCursor
        {
            get => showCursor;
            set
            {
                showCursor = value;
                HideCursor(!value && ClientRectangle.Contains(PointToClient(MousePosition)));
            }
        }

        /// <summary>Shows the window and its latest image, or hides it.</summary>
        public void Enable(bool enabled)
        {
            Visible = enabled;
            if (enabled)
                Image = image;
        }

        /// <summary>Places the window on the bounds where apply is set; else it keeps its place and size.</summary>
        public void SetSize(System.Drawing.Rectangle bounds, bool apply)
        {
            if (apply)
                Bounds = bounds;
        }

        /// <summary>Where the image is drawn in the client area: fitted whole and centred, stretched over it, or 1:1.</summary>
        public System.Drawing.Rectangle ImageBounds(System.Drawing.Size size)
        {
            var client = ClientSize;
            switch (rendererMode)
            {
                case RendererMode.Stretch:
                    return new System.Drawing.Rectangle(System.Drawing.Point.Empty, client);
                case RendererMode.Original:
                    return new System.Drawing.Rectangle(System.Drawing.Point.Empty, size);
                default:
                    var scale = Math.Min(client.Width / (float)size.Width, client.Height / (float)size.Height);
                    int width = (int)(size.Width * scale), height = (int)(size.Height * scale);
                    return new System.Drawing.Rectangle((client.Width - width) / 2, (client.Height - height) / 2, width, height);
            }
        }

        /// <summary>A bitmap of the image: gray and colour images of any depth (floats as 0..1); none for others.</summary>
        static Bitmap ToBitmap(Mat mat)
        {
            if (mat is null || mat.IsDisposed || mat.Empty())
                return null;
            int channels = mat.Channels(), depth = mat.Depth();
            if (channels == 2 || channels > 4)
                return null;
            using (var bytes = new Mat())
            using (var color = new Mat())
            {
                var scale = depth == OpenCvSharp.MatType.CV_32F || depth == OpenCvSharp.MatType.CV_64F ? 255 : depth == OpenCvSharp.MatType.CV_16U ? 1 / 257.0 : 1;
                mat.ConvertTo(bytes, OpenCvSharp.MatType.MakeType(OpenCvSharp.MatType.CV_8U, channels), scale);
                if (channels == 1)
                    Cv2.CvtColor(bytes, color, ColorConversionCodes.GRAY2BGR);
                return BitmapConverter.ToBitmap(channels == 1 ? color : bytes, channels == 4 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb);
            }
        }

        void HideCursor(bool hide)
        {
            if (hide == cursorHidden)
                return;
            if (hide)
                Cursor.Hide();
            else
                Cursor.Show();
            cursorHidden = hide;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (bitmap != null)
            {
                e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.DrawImage(bitmap, ImageBounds(bitmap.Size));
            }
            if (showText)
                e.Graphics.DrawString(info, Font, Brushes.White, 4, 4);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            HideCursor(!showCursor);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            HideCursor(false);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            boundsChanged.OnNext(Bounds);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            boundsChanged.OnNext(Bounds);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HideCursor(false);
                bitmap?.Dispose();
                boundsChanged.OnCompleted();
            }
            base.Dispose(disposing);
        }
    }
}
