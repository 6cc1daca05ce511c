/*
 * Tests the PooledQueue operations. PopOrCreate takes a Mat from a Stack pool and hands the pool
 * back through an out parameter, and makes a new Mat when the pool is empty. DestroyAll disposes
 * each item of a list.
 */
using System.Collections.Generic;
using OpenCvSharp;
using Xunit;
using PooledQueue = _VL_OpenCV_.OpenCV.Utils.PooledQueue._Operations_;

namespace VL.OpenCV.Tests
{
    public class PooledQueueTests
    {
        [Fact]
        public void PopOrCreateReusesAPooledMatAndMakesOneWhenThePoolIsEmpty()
        {
            var pooled = new Mat(2, 2, OpenCvSharp.MatType.CV_8UC1);
            var pool = new Stack<Mat>(new[] { pooled });
            // The pool is passed in and reassigned from the out parameter, so later calls see the
            // popped state.
            PooledQueue.PopOrCreate(pool, out pool, out var first);
            Assert.Same(pooled, first);
            Assert.Empty(pool);

            PooledQueue.PopOrCreate(pool, out pool, out var made);
            Assert.NotNull(made);
            Assert.NotSame(pooled, made);
        }

        [Fact]
        public void DestroyAllDisposesEveryItem()
        {
            var mats = new List<Mat> { new Mat(1, 1, OpenCvSharp.MatType.CV_8UC1), new Mat(1, 1, OpenCvSharp.MatType.CV_8UC1) };
            PooledQueue.DestroyAll(mats, out _);
            Assert.All(mats, m => Assert.True(m.IsDisposed));
        }
    }
}
