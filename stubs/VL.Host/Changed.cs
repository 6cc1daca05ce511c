// Stand-in for the host's Changed node (_CoreLibBasics_.Control.Changed), generic not-equal and the spread's
// GetSlice, used by the YOLO output decoder (GetData): the host program that loads this library is not available
// here. Called members only.
using System;

namespace _CoreLibBasics_.Control
{
    /// <summary>Changed: tells whether the value differs from the one of the last update (and, if asked, on the first update).</summary>
    public sealed class Changed_A8JGbead2bxNdnPybiEqVS<T> : IDisposable
    {
        T last;
        bool first;

        public static Changed_A8JGbead2bxNdnPybiEqVS<T> Create<TAdaptive>(global::VL.Core.NodeContext Node_Context, bool Changed_On_Create_In)
            where TAdaptive : struct, global::_CoreLibBasics_.Primitive.IAdaptiveCreateDefault<T>
        {
            default(TAdaptive).CreateDefault(out var initial);
            return new Changed_A8JGbead2bxNdnPybiEqVS<T> { last = initial, first = Changed_On_Create_In };
        }

        public static Changed_A8JGbead2bxNdnPybiEqVS<T> CreateDefault<TAdaptive>()
            where TAdaptive : struct, global::_CoreLibBasics_.Primitive.IAdaptiveCreateDefault<T>
            => Create<TAdaptive>(null, false);

        public Changed_A8JGbead2bxNdnPybiEqVS<T> Update(T Value_In, out bool Changed_Out, out bool Unchanged_Out)
        {
            Changed_Out = first || !System.Collections.Generic.EqualityComparer<T>.Default.Equals(Value_In, last);
            Unchanged_Out = !Changed_Out;
            first = false;
            last = Value_In;
            return this;
        }

        public void Dispose() { }
    }
}

namespace _CoreLibBasics_.Math.Generic
{
    public static partial class _Operations_
    {
        /// <summary>Not equal, by the equality of the adaptive struct.</summary>
        public static void NE<T, TAdaptive>(T Input_In, T Input_2_In, out bool Result_Out) where TAdaptive : struct, global::_CoreLibBasics_.Math.IAdaptiveOperatorEquals<T>
        {
            default(TAdaptive).OperatorEquals(Input_In, Input_2_In, out var equal);
            Result_Out = !equal;
        }
    }
}

namespace _VL_Collections_.Collections.Spread
{
    public static partial class _Operations_
    {
        /// <summary>The item at the index, counted round the spread; the default where the spread is empty.</summary>
        public static void GetSlice<T>(global::VL.Lib.Collections.Spread<T> Input_In, T Default_In, int Index_In, out T Result_Out)
            => global::_VL_Collections_.Collections.Interfaces.IReadOnlyList._Operations_.GetSlice(Input_In, Default_In, Index_In, out Result_Out);
    }
}
