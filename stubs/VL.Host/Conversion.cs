// Stand-in for the host's CoreLib primitives used by the library's Conversion and Drawing operations: number, string
// and colour operations, nullables, rectangles with anchors (VL.Lib.Mathematics), Vector2/Vector3 parts. The host
// program that loads this library is not available here. Called members only, each doing the real computation.
using System;
using System.Globalization;
using Stride.Core.Mathematics;

namespace VL.Lib.Mathematics
{
    /// <summary>The point of a rectangle that a position refers to.</summary>
    public enum RectangleAnchor { TopLeft, TopCenter, TopRight, CenterLeft, Center, CenterRight, BottomLeft, BottomCenter, BottomRight }
}

namespace _CoreLibBasics_._2D.RectangleAnchor
{
    public static partial class _Operations_
    {
        public static global::VL.Lib.Mathematics.RectangleAnchor CreateDefault() => default;
    }
}

namespace _CoreLibBasics_._2D.Rectangle
{
    using Anchor = global::VL.Lib.Mathematics.RectangleAnchor;
    using Vector2 = global::Stride.Core.Mathematics.Vector2;

    public static partial class _Operations_
    {
        /// <summary>The fraction (0, 0.5 or 1) of the size between the top left corner and the anchor, per axis.</summary>
        static Vector2 Offset(Anchor anchor) => new Vector2((int)anchor % 3 * 0.5f, (int)anchor / 3 * 0.5f);

        public static void Rectangle_Join_Edges(float Left_In, float Right_In, float Top_In, float Bottom_In, out RectangleF Output_Out)
            => Output_Out = new RectangleF(Left_In, Top_In, Right_In - Left_In, Bottom_In - Top_In);

        public static void Rectangle_Join(Vector2 Position_In, Vector2 Size_In, Anchor Anchor_In, out RectangleF Output_Out)
        {
            var offset = Offset(Anchor_In);
            Output_Out = new RectangleF(Position_In.X - offset.X * Size_In.X, Position_In.Y - offset.Y * Size_In.Y, Size_In.X, Size_In.Y);
        }

        public static void Split(RectangleF Input_In, Anchor Anchor_In, out Vector2 Position_Out, out Vector2 Size_Out)
        {
            var offset = Offset(Anchor_In);
            Position_Out = new Vector2(Input_In.X + offset.X * Input_In.Width, Input_In.Y + offset.Y * Input_In.Height);
            Size_Out = new Vector2(Input_In.Width, Input_In.Height);
        }

        public static void Split_Componentwise(RectangleF Input_In, Anchor Anchor_In, out float X_Out, out float Y_Out, out float Width_Out, out float Height_Out)
        {
            Split(Input_In, Anchor_In, out var position, out var size);
            (X_Out, Y_Out, Width_Out, Height_Out) = (position.X, position.Y, size.X, size.Y);
        }
    }
}

namespace _CoreLibBasics_.Color.RGBA
{
    public static partial class _Operations_
    {
        public static void RGBA_Join(float Red_In, float Green_In, float Blue_In, float Alpha_In, out Color4 Output_Out) => Output_Out = new Color4(Red_In, Green_In, Blue_In, Alpha_In);

        public static void RGBA_Split(Color4 Input_In, out float Red_Out, out float Green_Out, out float Blue_Out, out float Alpha_Out)
            => (Red_Out, Green_Out, Blue_Out, Alpha_Out) = (Input_In.R, Input_In.G, Input_In.B, Input_In.A);

        /// <summary>Each component clamped to 0..1 and scaled to 0..255, rounded.</summary>
        public static void ToBytes(Color4 Input_In, out byte Red_Out, out byte Green_Out, out byte Blue_Out, out byte Alpha_Out)
        {
            byte ToByte(float value) => (byte)System.Math.Round(System.Math.Max(0f, System.Math.Min(1f, value)) * 255f);
            (Red_Out, Green_Out, Blue_Out, Alpha_Out) = (ToByte(Input_In.R), ToByte(Input_In.G), ToByte(Input_In.B), ToByte(Input_In.A));
        }
    }
}

namespace _CoreLibBasics_.Primitive.Byte
{
    public static partial class _Operations_
    {
        public static void ToFloat32(byte Input_In, out float Output_Out) => Output_Out = Input_In;
    }
}

namespace _CoreLibBasics_.Primitive.Float32
{
    public static partial class _Operations_
    {
        /// <summary>Truncates toward zero.</summary>
        public static void ToInt32(float Input_In, out int Output_Out) => Output_Out = (int)Input_In;

        public static void ToString_Format(float Input_In, string Format_In, out string Output_Out) => Output_Out = Input_In.ToString(Format_In, CultureInfo.InvariantCulture);
    }
}

namespace _CoreLibBasics_.Primitive.Integer32
{
    public static partial class _Operations_
    {
        public static void ToFloat32(int Input_In, out float Output_Out) => Output_Out = Input_In;
        public static void OperatorMultiply(int Input_In, int Input_2_In, out int Output_Out) => Output_Out = Input_In * Input_2_In;

        /// <summary>Integer division, truncating toward zero.</summary>
        public static void DIV(int Input_In, int Input_2_In, out int Output_Out) => Output_Out = Input_In / Input_2_In;
    }
}

namespace _CoreLibBasics_.Primitive.String
{
    public static partial class _Operations_
    {
        public static void OperatorPlus(string Input_In, string Input_2_In, out string Output_Out) => Output_Out = Input_In + Input_2_In;
        public static void NE(string Input_In, string Input_2_In, out bool Result_Out) => Result_Out = !string.Equals(Input_In, Input_2_In);
    }
}

namespace _CoreLibBasics_._2D.Vector2
{
    public static partial class _Operations_
    {
        public static void X(global::Stride.Core.Mathematics.Vector2 Input_In, out float X_Out) => X_Out = Input_In.X;
        public static void Y(global::Stride.Core.Mathematics.Vector2 Input_In, out float Y_Out) => Y_Out = Input_In.Y;
    }
}

namespace _CoreLibBasics_._3D.Vector3
{
    using Vector3 = global::Stride.Core.Mathematics.Vector3;

    public static partial class _Operations_
    {
        public static void Vector_Split(Vector3 Input_In, out float X_Out, out float Y_Out, out float Z_Out) => (X_Out, Y_Out, Z_Out) = (Input_In.X, Input_In.Y, Input_In.Z);
    }
}

namespace _CoreLibBasics_.Primitive.Nullable
{
    public static partial class _Operations_
    {
        public static void Create<T>(global::VL.Core.NodeContext Node_Context, T Value_In, out T? Output_Out) where T : struct => Output_Out = Value_In;
    }
}
