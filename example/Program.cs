// The start: plays the host's part and no more. It makes the app, runs the library's initializer, creates the
// application class, then a small patch ImageReader -> Blur -> ImageWriter and Renderer, updates it for a few frames
// and disposes it. The Renderer is a window: under Xvfb, run it with DESKTOP_SESSION=kde.
// Usage: mono VL.OpenCV.Example.exe <input image> <output image>
using System;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.Core;
using VL.Core.CompilerServices;
using _VL_OpenCV_;
using _VL_OpenCV_.__auto;
using _VL_OpenCV_.OpenCV.Filter;
using _VL_OpenCV_.OpenCV.Sink;
using _VL_OpenCV_.OpenCV.Source;
using VL.OpenCV;
using ImageWriter = _VL_OpenCV_.OpenCV.Sink._Operations_;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("Usage: VL.OpenCV.Example <input image> <output image>");
            return 2;
        }
        if (!System.IO.File.Exists(args[0]))
        {
            Console.Error.WriteLine($"No image file {args[0]}");
            return 1;
        }

        var app = new AppHost();
        using (app.MakeCurrent())
        {
            DependencyCollector.Run(AssemblyInitializer<AwLbD6sm3YSNSEVWaY0WSTInitializer>.Default, app);
            var root = app.RootContext;
            var application = VL_OpenCVApplication_CMLYhndmcwzNeadNqmM7qq.Create(root);
            var reader = ImageReader.Create(root.CreateSubContext("Example", "ImageReader"));
            var blur = Blur_GauFekTu4pyPO2eQnPR83e.Create(root.CreateSubContext("Example", "Blur"));
            var renderer = Renderer_Vh8Admc1X7JNlT49Zm1ydu.Create(System.Drawing.Rectangle.Empty, false, root.CreateSubContext("Example", "Renderer"));

            var saved = false;
            for (int frame = 0; frame < 3; frame++)
            {
                application = application.Update();
                reader = reader.Update(args[0], ImreadModes.Unchanged, false, out var image);
                blur = blur.Update(image, new Int2(20, 20), true, out var blurred);
                // The host saves once, on the last frame.
                ImageWriter.ImageWriter(blurred, args[1], frame == 2, out saved);
                renderer = renderer.Update(blurred, "VL.OpenCV example", RendererMode.AspectRatioScale, true, true, true);
                // The host's main thread pumps the window's messages between frames.
                System.Windows.Forms.Application.DoEvents();
            }

            renderer.Dispose_();
            blur.Dispose();
            reader.Dispose();
            application.Dispose();
            Console.WriteLine(saved ? $"Wrote {args[1]}" : $"Could not write {args[1]}");
            return saved ? 0 : 1;
        }
    }
}
