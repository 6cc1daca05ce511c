using System;
using System.Collections.Generic;
using OpenCvSharp;
using VL.Core;
using VL.Core.CompilerServices;

namespace _VL_OpenCV_.OpenCV.Utils
{
    /// <summary>
    /// A queue of Mats with a pool of spare ones: a Mat taken out of the queue goes back to the pool, and new entries
    /// reuse a pooled Mat (PooledQueue._Operations_.PopOrCreate) instead of allocating. Disposing frees them all.
    /// </summary>
    [Serializable]
    [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", Name = "PooledQueue")]
    [Name("PooledQueue")]
    public sealed class PooledQueue_C : PatchedObject<PooledQueue_C>, IDisposable
    {
        public Queue<Mat> Queue = new Queue<Mat>();
        public Stack<Mat> Pool = new Stack<Mat>();

        public static PooledQueue_C Create(NodeContext Node_Context) => new PooledQueue_C(Node_Context, NewIdentity());
        public static PooledQueue_C CreateDefault() => Create(NodeContext.CurrentRoot);

        public PooledQueue_C(NodeContext context, uint identity) : base(context, identity) { }

        public void Dispose()
        {
            foreach (var mat in Queue) mat?.Dispose();
            foreach (var mat in Pool) mat?.Dispose();
            Queue.Clear();
            Pool.Clear();
        }
    }
}
