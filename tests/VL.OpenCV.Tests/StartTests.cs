/*
 * Checks that the library's assembly initializer prepares an app before its serializers and nodes
 * are used, then exercises a few of those nodes directly. Started runs the initializer through a
 * DependencyCollector on a fresh AppHost and wraps the app's factory in a SerializationContext, so
 * the serializers the initializer registered can be resolved. The serialization tests depend on
 * that start-up: a context built on a bare AppHost finds no serializer. The remaining tests drive
 * an adaptive struct, a blur and a frame delay through Update and check their outputs pixel by
 * pixel.
 */
using OpenCvSharp;
using VL.Core;
using VL.Core.CompilerServices;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_;
using _VL_OpenCV_.OpenCV.Filter;
using Stride.Core.Mathematics;

namespace VL.OpenCV.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The collector records the dependencies and paths the initializer registers on the app.
        /// The returned context resolves services from that same factory.
        /// </summary>
        static SerializationContext Started(out DependencyCollector collector)
        {
            var app = new AppHost();
            collector = DependencyCollector.Run(AssemblyInitializer<AwLbD6sm3YSNSEVWaY0WSTInitializer>.Default, app);
            return new SerializationContext(app.Factory);
        }

        [Fact]
        public void InitializerSetsUpTheCoreLibrariesFirstAndRegistersTheSerializers()
        {
            var context = Started(out var collector);
            // Assert.Equal compares the sequences in order, so the two core initializers must be
            // reported in exactly this order.
            Assert.Equal(new AssemblyInitializer[] { AssemblyInitializer<_VL_CoreLib_.LMFQrbYrtQvO4pn4vSywS3Initializer>.Default, AssemblyInitializer<_VL_CoreLib_Windows_.HylXxkKPeF0O6LWz4fSQKoInitializer>.Default }, collector.Dependencies);
            Assert.Contains(collector.Paths, p => p.Value == "VL.OpenCV");
            Assert.IsType<_VL_OpenCV_.OpenCV.Utils.CvImageSerializer_C>(context.Factory.GetService<ISerializer<CvImage>>());
            Assert.IsType<_VL_OpenCV_.OpenCV.Utils.MatSerializer_C>(context.Factory.GetService<ISerializer<Mat>>());
        }

        [Fact]
        public void CvImageRoundTripsThroughTheRegisteredSerializers()
        {
            var context = Started(out _);
            var image = Host.Image(5, 3, 10, 20, 30);
            // Mat.Set takes the row first, so this pixel is x 2, y 1, which Host.Pixel reads back
            // with x first.
            image.Mat.Set(1, 2, new Vec3b(1, 2, 3));
            var content = context.Serialize("Image", image);
            // The serialized form must carry the pixel bytes under a Mat/Data element.
            Assert.NotNull(content.Element("Mat").Element("Data"));

            var back = context.Deserialize<CvImage>(content);
            Assert.NotSame(image, back);
            Assert.Equal(new Size(5, 3), back.Mat.Size());
            Assert.Equal(new Vec3b(1, 2, 3), Host.Pixel(back, 2, 1));
            Assert.Equal(new Vec3b(10, 20, 30), Host.Pixel(back, 0, 0));
        }

        [Fact]
        public void MatRoundTripsThroughItsSerializerKeeping16BitDepth()
        {
            var context = Started(out _);
            // 40000 fits only in an unsigned 16-bit element. Reading it back unchanged at (1, 3),
            // the last element of the 2x4 mat, shows the depth survived the round trip.
            var mat = new Mat(2, 4, OpenCvSharp.MatType.CV_16UC1, new Scalar(40000));
            var back = context.Deserialize<Mat>(context.Serialize("Mat", mat));
            Assert.Equal(OpenCvSharp.MatType.CV_16UC1, back.Type());
            Assert.Equal((ushort)40000, back.At<ushort>(1, 3));
        }

        [Fact]
        public void WithoutTheInitializerNoSerializerIsFound()
        {
            var context = new SerializationContext(new AppHost().Factory);
            // The factory of a new AppHost has no ISerializer for CvImage, so Serialize throws
            // NotSupportedException.
            Assert.Throws<System.NotSupportedException>(() => context.Serialize("Image", Host.Image(2, 2, 0, 0, 0)));
        }

        [Fact]
        public void AdaptiveStructComputesTheGenericOperationsWithItsOwnOperators()
        {
            var adaptive = new __AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST();
            adaptive.Clamp_UnitRange(1.5f, out var high);
            adaptive.Clamp_UnitRange(-0.2, out var low);
            adaptive.Max(3, 7, out var max);
            adaptive.Min(3f, 7f, out var min);
            adaptive.CreateDefault(out System.Tuple<int, float, float> tuple);
            // 1.5f clamps to 1f and -0.2 clamps to 0d, keeping each argument's type. Max(3, 7)
            // gives 7 and Min(3f, 7f) gives 3f.
            Assert.Equal((1f, 0d, 7, 3f), (high, low, max, min));
            Assert.Equal(System.Tuple.Create(0, 0f, 0f), tuple);
        }

        [Fact]
        public void BlurAveragesOverTheKernelAndClampsTheSizeToOne()
        {
            var input = Host.Gray(9, 1, 0);
            input.Mat.Set(0, 4, (byte)90);
            var blur = Blur_GauFekTu4pyPO2eQnPR83e.Create(Host.Context());
            blur.Update(input, new Int2(3, 1), true, out var output);
            // The 3x1 kernel spreads the single 90 at x 4 over x 3, 4 and 5: each window sums 90
            // over three pixels, giving 30. Every other window sees only zeros.
            Assert.Equal(new byte[] { 0, 0, 0, 30, 30, 30, 0, 0, 0 }, Row(output));

            // A size below one gives a 1x1 kernel: the image comes out unchanged.
            blur.Update(input, new Int2(0, -3), true, out var unchanged);
            Assert.Equal(Row(input), Row(unchanged));
            blur.Dispose();
        }

        [Fact]
        public void BlurPassesTheInputThroughWhenNotApplied()
        {
            var input = Host.Gray(4, 4, 7);
            var blur = Blur_GauFekTu4pyPO2eQnPR83e.Create(Host.Context());
            blur.Update(input, new Int2(3, 3), false, out var output);
            // When not applied, the very same instance is returned, not a copy.
            Assert.Same(input, output);
            blur.Dispose();
        }

        [Fact]
        public void FrameDelayGivesTheLiveFrameFirstThenThePreviousOne()
        {
            var delay = FrameDelay_C.Create(Host.Context());
            delay.Update(Host.Gray(2, 2, 10), true, out var first);
            Assert.Equal(10, first.Mat.At<byte>(0, 0));
            // This call stores the frame of 20 and returns the one stored before, still 10.
            delay.Update(Host.Gray(2, 2, 20), true, out var second);
            Assert.Equal(10, second.Mat.At<byte>(0, 0));
            // Disabled, it keeps showing the frame stored last.
            delay.Update(Host.Gray(2, 2, 30), false, out var held);
            Assert.Equal(20, held.Mat.At<byte>(0, 0));
            delay.Dispose();
        }

        /// <summary>
        /// Reads the first row of a one-channel 8-bit image as bytes.
        /// </summary>
        static byte[] Row(CvImage image)
        {
            var row = new byte[image.Mat.Cols];
            for (int x = 0; x < row.Length; x++) row[x] = image.Mat.At<byte>(0, x);
            return row;
        }
    }
}
