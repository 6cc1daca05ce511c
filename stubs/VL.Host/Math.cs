// Stand-in for the host's CoreLib math: the adaptive interfaces that a library's adaptive struct implements, the
// generic range operations that compute with such a struct, and the primitive operations the struct calls.
using System;

namespace _CoreLibBasics_.Math
{
    public interface IAdaptiveOperatorPlus<T> { void OperatorPlus(T Input_In, T Input_2_In, out T Output_Out); }
    public interface IAdaptiveOperatorMinus<T> { void OperatorMinus(T Input_In, T Input_2_In, out T Output_Out); }
    public interface IAdaptiveOperatorMultiply<T> { void OperatorMultiply(T Input_In, T Input_2_In, out T Output_Out); }
    public interface IAdaptiveOperatorDivide<T> { void OperatorDivide(T Input_In, T Input_2_In, out T Output_Out); }
    public interface IAdaptiveOperatorLess<T> { void OperatorLess(T Input_In, T Input_2_In, out bool Result_Out); }
    public interface IAdaptiveOperatorGreater<T> { void OperatorGreater(T Input_In, T Input_2_In, out bool Result_Out); }
    public interface IAdaptiveOperatorEquals<T> { void OperatorEquals(T Input_In, T Input_2_In, out bool Result_Out); }
    public interface IAdaptiveZero<T> { void Zero(out T Zero_Out); }
    public interface IAdaptiveOne<T> { void One(out T One_Out); }
    public interface IAdaptiveMax<T> { void Max(T Input_In, T Input_2_In, out T Output_Out); }
    public interface IAdaptiveMin<T> { void Min(T Input_In, T Input_2_In, out T Output_Out); }
}

namespace _CoreLibBasics_.Primitive
{
    public interface IAdaptiveCreateDefault<T> { void CreateDefault(out T Output_Out); }

    public static partial class _Operations_
    {
        public static void CreateDefault_Generic<T>(out T Output_Out) => Output_Out = default;
    }
}

namespace _CoreLibBasics_.Math.Ranges.Generic
{
    /// <summary>Range operations over any type, computing with the operators of the adaptive struct they are handed.</summary>
    public static partial class _Operations_
    {
        public static void Max<T, TAdaptive>(T Input_In, T Input_2_In, out T Output_Out) where TAdaptive : struct, IAdaptiveOperatorGreater<T>
        {
            default(TAdaptive).OperatorGreater(Input_In, Input_2_In, out var greater);
            Output_Out = greater ? Input_In : Input_2_In;
        }

        public static void Min<T, TAdaptive>(T Input_In, T Input_2_In, out T Output_Out) where TAdaptive : struct, IAdaptiveOperatorLess<T>
        {
            default(TAdaptive).OperatorLess(Input_In, Input_2_In, out var less);
            Output_Out = less ? Input_In : Input_2_In;
        }

        public static void Clamp<T, TAdaptive>(T Input_In, T Minimum_In, T Maximum_In, out T Output_Out) where TAdaptive : struct, IAdaptiveOperatorGreater<T>, IAdaptiveOperatorLess<T>
        {
            Max<T, TAdaptive>(Input_In, Minimum_In, out var atLeastMinimum);
            Min<T, TAdaptive>(atLeastMinimum, Maximum_In, out Output_Out);
        }

        public static void Clamp_UnitRange<T, TAdaptive>(T Input_In, out T Output_Out) where TAdaptive : struct, IAdaptiveOperatorGreater<T>, IAdaptiveOperatorLess<T>, IAdaptiveZero<T>, IAdaptiveOne<T>
        {
            default(TAdaptive).Zero(out var zero);
            default(TAdaptive).One(out var one);
            Clamp<T, TAdaptive>(Input_In, zero, one, out Output_Out);
        }

        /// <summary>Maps the input linearly from the input range to the output range.</summary>
        public static void Map<T, TAdaptive>(T Input_In, T Input_Minimum_In, T Input_Maximum_In, T Output_Minimum_In, T Output_Maximum_In, out T Output_Out)
            where TAdaptive : struct, IAdaptiveOperatorPlus<T>, IAdaptiveOperatorMinus<T>, IAdaptiveOperatorMultiply<T>, IAdaptiveOperatorDivide<T>
        {
            Ratio<T, TAdaptive>(Input_In, Input_Minimum_In, Input_Maximum_In, out var ratio);
            Scale<T, TAdaptive>(ratio, Output_Minimum_In, Output_Maximum_In, out Output_Out);
        }

        /// <summary>Maps the input linearly from the input range to the output range, and clamps it to the output range.</summary>
        public static void MapClamp<T, TAdaptive>(T Input_In, T Input_Minimum_In, T Input_Maximum_In, T Output_Minimum_In, T Output_Maximum_In, out T Output_Out)
            where TAdaptive : struct, IAdaptiveOperatorPlus<T>, IAdaptiveOperatorMinus<T>, IAdaptiveOperatorMultiply<T>, IAdaptiveOperatorDivide<T>, IAdaptiveOperatorGreater<T>, IAdaptiveOperatorLess<T>, IAdaptiveZero<T>, IAdaptiveOne<T>
        {
            Ratio<T, TAdaptive>(Input_In, Input_Minimum_In, Input_Maximum_In, out var ratio);
            Clamp_UnitRange<T, TAdaptive>(ratio, out var clamped);
            Scale<T, TAdaptive>(clamped, Output_Minimum_In, Output_Maximum_In, out Output_Out);
        }

        static void Ratio<T, TAdaptive>(T input, T minimum, T maximum, out T ratio) where TAdaptive : struct, IAdaptiveOperatorMinus<T>, IAdaptiveOperatorDivide<T>
        {
            var a = default(TAdaptive);
            a.OperatorMinus(input, minimum, out var offset);
            a.OperatorMinus(maximum, minimum, out var range);
            a.OperatorDivide(offset, range, out ratio);
        }

        static void Scale<T, TAdaptive>(T ratio, T minimum, T maximum, out T result) where TAdaptive : struct, IAdaptiveOperatorPlus<T>, IAdaptiveOperatorMinus<T>, IAdaptiveOperatorMultiply<T>
        {
            var a = default(TAdaptive);
            a.OperatorMinus(maximum, minimum, out var range);
            a.OperatorMultiply(ratio, range, out var scaled);
            a.OperatorPlus(scaled, minimum, out result);
        }
    }
}

namespace _CoreLibBasics_.Primitive.Float32
{
    public static partial class _Operations_
    {
        public static void OperatorPlus(float Input_In, float Input_2_In, out float Output_Out) => Output_Out = Input_In + Input_2_In;
        public static void OperatorMinus(float Input_In, float Input_2_In, out float Output_Out) => Output_Out = Input_In - Input_2_In;
        public static void OperatorMultiply(float Input_In, float Input_2_In, out float Output_Out) => Output_Out = Input_In * Input_2_In;
        public static void OperatorDivide(float Input_In, float Input_2_In, out float Output_Out) => Output_Out = Input_In / Input_2_In;
        public static void OperatorLess(float Input_In, float Input_2_In, out bool Result_Out) => Result_Out = Input_In < Input_2_In;
        public static void OperatorGreater(float Input_In, float Input_2_In, out bool Result_Out) => Result_Out = Input_In > Input_2_In;
        public static void Zero(out float Zero_Out) => Zero_Out = 0f;
        public static void One(out float One_Out) => One_Out = 1f;
    }
}

namespace _CoreLibBasics_.Primitive.Float64
{
    public static partial class _Operations_
    {
        public static void OperatorPlus(double Input_In, double Input_2_In, out double Output_Out) => Output_Out = Input_In + Input_2_In;
        public static void OperatorMinus(double Input_In, double Input_2_In, out double Output_Out) => Output_Out = Input_In - Input_2_In;
        public static void OperatorMultiply(double Input_In, double Input_2_In, out double Output_Out) => Output_Out = Input_In * Input_2_In;
        public static void OperatorDivide(double Input_In, double Input_2_In, out double Output_Out) => Output_Out = Input_In / Input_2_In;
        public static void OperatorLess(double Input_In, double Input_2_In, out bool Result_Out) => Result_Out = Input_In < Input_2_In;
        public static void OperatorGreater(double Input_In, double Input_2_In, out bool Result_Out) => Result_Out = Input_In > Input_2_In;
        public static void Zero(out double Zero_Out) => Zero_Out = 0d;
        public static void One(out double One_Out) => One_Out = 1d;
        public static void ToFloat32(double Input_In, out float Output_Out) => Output_Out = (float)Input_In;
    }
}

namespace _CoreLibBasics_.Primitive.Integer32
{
    public static partial class _Operations_
    {
        public static void OperatorLess(int Input_In, int Input_2_In, out bool Result_Out) => Result_Out = Input_In < Input_2_In;
        public static void OperatorGreater(int Input_In, int Input_2_In, out bool Result_Out) => Result_Out = Input_In > Input_2_In;
    }
}

namespace _CoreLibBasics_.Primitive.Object
{
    public static partial class _Operations_
    {
        public static void OperatorEquals(object Input_In, object Input_2_In, out bool Result_Out) => Result_Out = Equals(Input_In, Input_2_In);

        public static void IsAssigned(object Input_In, out bool Is_Assigned_Out, out bool Is_Not_Assigned_Out)
        {
            Is_Assigned_Out = Input_In != null;
            Is_Not_Assigned_Out = Input_In == null;
        }
    }
}

namespace _CoreLibBasics_._2D.Vector2
{
    using V = global::Stride.Core.Mathematics.Vector2;

    public static partial class _Operations_
    {
        public static void OperatorPlus(V Input_In, V Input_2_In, out V Output_Out) => Output_Out = new V(Input_In.X + Input_2_In.X, Input_In.Y + Input_2_In.Y);
        public static void OperatorMinus(V Input_In, V Input_2_In, out V Output_Out) => Output_Out = new V(Input_In.X - Input_2_In.X, Input_In.Y - Input_2_In.Y);
        public static void OperatorMultiply(V Input_In, V Input_2_In, out V Output_Out) => Output_Out = new V(Input_In.X * Input_2_In.X, Input_In.Y * Input_2_In.Y);
        public static void OperatorDivide(V Input_In, V Input_2_In, out V Output_Out) => Output_Out = new V(Input_In.X / Input_2_In.X, Input_In.Y / Input_2_In.Y);
        public static void OperatorDivide_Scale(V Input_In, float Scalar_In, out V Output_Out) => Output_Out = new V(Input_In.X / Scalar_In, Input_In.Y / Scalar_In);
        public static void Zero(out V Zero_Out) => Zero_Out = default;
        public static void Vector_Join(float X_In, float Y_In, out V Output_Out) => Output_Out = new V(X_In, Y_In);
        public static void Vector_Split(V Input_In, out float X_Out, out float Y_Out) { X_Out = Input_In.X; Y_Out = Input_In.Y; }
    }
}

namespace _CoreLibBasics_.Primitive.Tuple__3_Items
{
    public static partial class _Operations_
    {
        /// <summary>A tuple of the default values that the adaptive struct gives for each item type.</summary>
        public static Tuple<T1, T2, T3> CreateDefault<T1, T2, T3, TAdaptive>()
            where TAdaptive : struct, IAdaptiveCreateDefault<T1>, IAdaptiveCreateDefault<T2>, IAdaptiveCreateDefault<T3>
        {
            ((IAdaptiveCreateDefault<T1>)default(TAdaptive)).CreateDefault(out var item1);
            ((IAdaptiveCreateDefault<T2>)default(TAdaptive)).CreateDefault(out var item2);
            ((IAdaptiveCreateDefault<T3>)default(TAdaptive)).CreateDefault(out var item3);
            return Tuple.Create(item1, item2, item3);
        }
    }
}

namespace _CoreLibBasics_.Control
{
    public static partial class _Operations_
    {
        /// <summary>The second input where the condition is false, the third where it is true.</summary>
        public static void Switch_Boolean<T>(bool Condition_In, T False_In, T True_In, out T Output_Out) => Output_Out = Condition_In ? True_In : False_In;

        /// <summary>The input at the index (counted round the list); the adaptive default where there is none.</summary>
        public static void Switch<T, TAdaptive>(int Index_In, System.Collections.Generic.IReadOnlyList<T> Input_In, out T Output_Out) where TAdaptive : struct, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<T>
        {
            default(TAdaptive).CreateDefault(out var fallback);
            _VL_Collections_.Collections.Interfaces.IReadOnlyList._Operations_.GetSlice(Input_In, fallback, Index_In, out Output_Out);
        }
    }
}
