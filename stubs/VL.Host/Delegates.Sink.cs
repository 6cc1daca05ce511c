// Stand-in for the host's CoreLib delegate operations that the tracker and ToValues (Custom) nodes call
// (_CoreLibBasics_.Primitive.Delegates): the host program that loads this library is not available here.
using System;

namespace _CoreLibBasics_.Primitive.Delegates.Delegate__0_MG_1
{
    public static partial class _Operations_
    {
        public static void Invoke<TResult>(Func<TResult> input, out TResult result) => result = input();
    }
}

namespace _CoreLibBasics_.Primitive.Delegates.Delegate__1_MG_1
{
    public static partial class _Operations_
    {
        public static void Invoke<T, TResult>(Func<T, TResult> input, T arg, out TResult result) => result = input(arg);
    }
}
