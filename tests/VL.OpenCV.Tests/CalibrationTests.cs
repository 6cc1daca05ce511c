using System.Diagnostics;
using System.IO;
using System.Linq;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.OpenCV;
using Xunit;
using _VL_OpenCV_.OpenCV.Calibration;

namespace VL.OpenCV.Tests
{
    public class CalibrationTests
    {
        [Fact]
        public void ViewProjectionReaderReadsSixteenValuesEach()
        {
            var file = Host.TempFile(".txt");
            File.WriteAllLines(file, Enumerable.Range(1, 32).Select(i => i == 5 ? "\n" + i : i.ToString()));
            var node = ViewProjectionReader_UMEBGnq1WLoQWlTQ0FMiCK.Create(Host.Context());
            node.Update(file, true, out var view, out var projection);
            var watch = Stopwatch.StartNew();
            while (view.M12 != 2 && watch.ElapsedMilliseconds < 5000)
                node.Update(file, false, out view, out projection);
            Assert.Equal(new Matrix(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16), view);
            Assert.Equal(17, projection.M11);
            Assert.Equal(32, projection.M44);

            // Without a new read the last matrices are held.
            File.Delete(file);
            node.Update(file, false, out var held, out _);
            Assert.Equal(view, held);
            node.Dispose();
        }
    }
}
