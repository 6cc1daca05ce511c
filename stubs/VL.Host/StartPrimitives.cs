// Stand-in for the host's Int2 operations used by Blur: the host program that loads this library is not available
// here. Called members only.
namespace _CoreLibBasics_.Primitive.Int2
{
    public static partial class _Operations_
    {
        public static void Int2_Split(global::Stride.Core.Mathematics.Int2 Input_In, out int X_Out, out int Y_Out)
        {
            X_Out = Input_In.X;
            Y_Out = Input_In.Y;
        }
    }
}
