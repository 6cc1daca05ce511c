// Stand-in for the host's CoreLib 2D rectangle operations (_CoreLibBasics_._2D.Rectangle): the host program that loads
// this library is not available here. Called members only, each doing the real computation.
using R = global::Stride.Core.Mathematics.RectangleF;

namespace _CoreLibBasics_._2D.Rectangle
{
    public static partial class _Operations_
    {
        /// <summary>The overlap of the two rectangles; an empty rectangle where they do not overlap.</summary>
        public static void Intersection(R Input_In, R Input_2_In, out R Output_Out)
        {
            float left = System.Math.Max(Input_In.X, Input_2_In.X), top = System.Math.Max(Input_In.Y, Input_2_In.Y);
            float right = System.Math.Min(Input_In.X + Input_In.Width, Input_2_In.X + Input_2_In.Width);
            float bottom = System.Math.Min(Input_In.Y + Input_In.Height, Input_2_In.Y + Input_2_In.Height);
            Output_Out = right > left && bottom > top ? new R(left, top, right - left, bottom - top) : default;
        }

        /// <summary>True where the rectangle has no area.</summary>
        public static void IsEmpty(R Input_In, out bool Result_Out) => Result_Out = Input_In.Width <= 0 || Input_In.Height <= 0;
    }
}
