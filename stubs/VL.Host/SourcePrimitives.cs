// Stand-in for the host's CoreLib operations that the image and video source nodes call (number conversions, edges,
// a shared reference, tuples, thread sleep, string length, a spread's array): the host program that loads this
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

namespace _VL_CoreLib_Experimental_.Control.Parallel
{
    public static partial class _Operations_
    {
        public static void ThreadSleep(int Milliseconds_In) => System.Threading.Thread.Sleep(System.Math.Max(0, Milliseconds_In));
    }
}

namespace _CoreLibBasics_.Control
{
    /// <summary>TogEdge: tells when a boolean goes from false to true (up edge) and from true to false (down edge).</summary>
    public sealed class TogEdge_GJoUlOOEtqiM4g67HVecyr : IDisposable
    {
        bool last;

        public static TogEdge_GJoUlOOEtqiM4g67HVecyr Create(global::VL.Core.NodeContext Node_Context) => new TogEdge_GJoUlOOEtqiM4g67HVecyr();
        public static TogEdge_GJoUlOOEtqiM4g67HVecyr CreateDefault() => new TogEdge_GJoUlOOEtqiM4g67HVecyr();

        public TogEdge_GJoUlOOEtqiM4g67HVecyr Update(bool Value_In, out bool Up_Edge_Out, out bool Down_Edge_Out)
        {
            Up_Edge_Out = Value_In && !last;
            Down_Edge_Out = !Value_In && last;
            last = Value_In;
            return this;
        }

        public void Dispose() { }
    }

}

namespace _CoreLibBasics_.Primitive
{
    /// <summary>A shared box for a value that one thread sets and another reads.</summary>
    public sealed class Reference_C<T>
    {
        volatile object data;

        public static Reference_C<T> Create<TAdaptive>(global::VL.Core.NodeContext Node_Context, T Data_In) where TAdaptive : struct
            => new Reference_C<T> { data = Data_In };

        public static Reference_C<T> CreateDefault<TAdaptive>() where TAdaptive : struct, IAdaptiveCreateDefault<T>
        {
            default(TAdaptive).CreateDefault(out var data);
            return new Reference_C<T> { data = data };
        }

        public void SetData(T Data_In) => data = Data_In;
        public void Data_(out T Data_Out) => Data_Out = (T)data;
    }
}

namespace _CoreLibBasics_.Primitive.Tuple__3_Items
{
    public static partial class _Operations_
    {
        public static void Tuple_Create<T1, T2, T3>(T1 Item_1_In, T2 Item_2_In, T3 Item_3_In, out Tuple<T1, T2, T3> Output_Out) => Output_Out = Tuple.Create(Item_1_In, Item_2_In, Item_3_In);

        public static void Tuple_Split<T1, T2, T3>(Tuple<T1, T2, T3> Input_In, out T1 Item_1_Out, out T2 Item_2_Out, out T3 Item_3_Out)
        {
            Item_1_Out = Input_In.Item1;
            Item_2_Out = Input_In.Item2;
            Item_3_Out = Input_In.Item3;
        }
    }
}

namespace _CoreLibBasics_.Primitive.String
{
    public static partial class _Operations_
    {
        /// <summary>The number of characters; 0 for no string.</summary>
        public static void Length(string Input_In, out int Length_Out) => Length_Out = Input_In?.Length ?? 0;
    }
}

namespace _VL_Collections_.Collections.Spread
{
    public static partial class _Operations_
    {
        /// <summary>The array that holds the spread's items (not a copy).</summary>
        public static void GetInternalArray<T>(global::VL.Lib.Collections.Spread<T> Input_In, out T[] Result_Out) => Result_Out = Input_In?.items ?? System.Array.Empty<T>();
    }
}
