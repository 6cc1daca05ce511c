// Stand-in for the host's CoreLib operations that the filters N..Z call (_CoreLibBasics_ integer, 3D matrix,
// IDisposable, _VL_Collections_ spread and mutable array operations): the host program that loads this library is
// not available here. Called members only, each doing the real computation.
using VL.Lib.Collections;

namespace _CoreLibBasics_.Primitive.Integer32
{
    public static partial class _Operations_
    {
        public static void OperatorEquals(int Input_In, int Input_2_In, out bool Result_Out) => Result_Out = Input_In == Input_2_In;
        public static void OperatorMinus(int Input_In, int Input_2_In, out int Output_Out) => Output_Out = Input_In - Input_2_In;

        /// <summary>The remainder of the division, counted round so that it has the sign of the divisor (-1 MOD 4 = 3).</summary>
        public static void MOD(int Input_In, int Input_2_In, out int Output_Out) => Output_Out = ((Input_In % Input_2_In) + Input_2_In) % Input_2_In;
    }
}

namespace _CoreLibBasics_.Primitive.IDisposable
{
    public static partial class _Operations_
    {
        public static void Dispose(System.IDisposable Input_In, out System.IDisposable Output_Out)
        {
            Input_In?.Dispose();
            Output_Out = Input_In;
        }
    }
}

namespace _CoreLibBasics_._3D.Matrix
{
    using Matrix = global::Stride.Core.Mathematics.Matrix;

    public static partial class _Operations_
    {
        public static void Identity(out Matrix Output_Out) => Output_Out = new Matrix(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
        public static void OperatorEquals(Matrix Input_In, Matrix Input_2_In, out bool Result_Out) => Result_Out = Input_In.Equals(Input_2_In);
        public static void NE(Matrix Input_In, Matrix Input_2_In, out bool Result_Out) => Result_Out = !Input_In.Equals(Input_2_In);

        public static void Transpose(Matrix m, out Matrix Output_Out) => Output_Out = new Matrix(
            m.M11, m.M21, m.M31, m.M41, m.M12, m.M22, m.M32, m.M42, m.M13, m.M23, m.M33, m.M43, m.M14, m.M24, m.M34, m.M44);

        /// <summary>The 16 values row by row (M11, M12, ... M44).</summary>
        public static void GetValues(Matrix m, out Spread<float> Output_Out) => Output_Out = Spread.Create(new[] {
            m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24, m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44 });
    }
}

namespace _VL_Collections_.Collections.Spread
{
    public static partial class _Operations_
    {
        public static void GetItem<T>(Spread<T> Input_In, int Index_In, out T Output_Out) => Output_Out = Input_In[Index_In];
        public static void Contains<T>(Spread<T> Input_In, T Item_In, out bool Result_Out) => Result_Out = System.Linq.Enumerable.Contains(Input_In, Item_In);
    }
}

namespace _VL_Collections_.Collections.Mutable.MutableArray
{
    public static partial class _Operations_
    {
        public static void Create<T>(global::VL.Core.NodeContext Node_Context, int Length_In, out T[] Output_Out) => Output_Out = new T[Length_In];

        /// <summary>Sets the item in place; the output is the same array.</summary>
        public static void SetItem<T>(T[] Input_In, int Index_In, T Item_In, out T[] Output_Out)
        {
            Input_In[Index_In] = Item_In;
            Output_Out = Input_In;
        }
    }
}
