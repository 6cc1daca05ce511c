// Stand-in for the host's CoreLib adaptive interfaces that the start's adaptive struct implements beyond those in
// Math.cs (unit-range clamp, divide by a scalar), and the defaults it asks the CoreLib for (Path, Vector2).
namespace _CoreLibBasics_.Math.Ranges
{
    public interface IAdaptiveClamp_UnitRange<T> { void Clamp_UnitRange(T Input_In, out T Output_Out); }
}

namespace _CoreLibBasics_.Math
{
    public interface IAdaptiveOperatorDivide_Scale<T> { void OperatorDivide_Scale(T Input_In, float Scalar_In, out T Output_Out); }
}

namespace _CoreLibBasics_.IO.Path
{
    public static partial class _Operations_
    {
        /// <summary>The empty path.</summary>
        public static global::VL.Lib.IO.Path CreateDefault() => global::VL.Lib.IO.Path.Default;
    }
}

namespace _CoreLibBasics_._2D.Vector2
{
    public static partial class _Operations_
    {
        public static global::Stride.Core.Mathematics.Vector2 CreateDefault() => default;
    }
}
