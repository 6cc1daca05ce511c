// Stand-in for the host's CoreLib operations that the image and video source nodes call (number conversions, path
// checks, edges and change detection, a shared reference, tuples, thread sleep): the host program that loads this
// library is not available here. Called members only, each doing the real computation.
using System;

namespace _CoreLibBasics_.Primitive.Float64
{
    public static partial class _Operations_
    {
        /// <summary>The whole part of the number (truncated toward zero).</summary>
        public static void ToInt32(double Input_In, out int Output_Out) => Output_Out = (int)Input_In;
    }
}
