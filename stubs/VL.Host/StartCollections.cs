// Stand-in for the host's builder and array operations used by the start's files (YOLODescriptor's spread builders,
// the Mat serializer's empty byte array): the host program that loads this library is not available here. Called
// members only.
namespace _VL_Collections_.Collections.Builder.SpreadBuilder
{
    using global::VL.Lib.Collections;

    public static partial class _Operations_
    {
        public static SpreadBuilder<T> CreateDefault<T>() => new SpreadBuilder<T>();

        public static void Add<T>(SpreadBuilder<T> Input_In, T Item_In, out SpreadBuilder<T> Output_Out)
        {
            Input_In.Add(Item_In);
            Output_Out = Input_In;
        }

        public static void ToSpread<T>(SpreadBuilder<T> Input_In, out SpreadBuilder<T> Output_Out, out Spread<T> Result_Out)
        {
            Output_Out = Input_In;
            Result_Out = Input_In.ToSpread();
        }
    }
}

namespace _VL_Collections_.Collections.Mutable.MutableArray
{
    public static partial class _Operations_
    {
        public static T[] CreateDefault<T>() => System.Array.Empty<T>();
    }
}
