// Stand-in for the host's CoreLib primitive operations (_CoreLibBasics_.Primitive, .Control): the host program that
// loads this library is not available here. Called members only, each doing the real computation.
using System;

namespace _CoreLibBasics_.Primitive.Boolean
{
    public static partial class _Operations_
    {
        public static void AND(bool input, bool input2, out bool output) => output = input && input2;
        public static void OR(bool input, bool input2, out bool output) => output = input || input2;
        public static void NOT(bool input, out bool output) => output = !input;
    }
}

namespace _CoreLibBasics_.Primitive.String
{
    public static partial class _Operations_
    {
        public static void IsNullOrWhiteSpace(string input, out bool result) => result = string.IsNullOrWhiteSpace(input);
    }
}

namespace _CoreLibBasics_.Primitive.IDisposable
{
    public static partial class _Operations_
    {
        /// <summary>Disposes the instance where it is disposable; tells whether it was.</summary>
        public static void TryDispose_Instance(object input, out bool success)
        {
            var disposable = input as System.IDisposable;
            disposable?.Dispose();
            success = disposable != null;
        }
    }
}

namespace _CoreLibBasics_.Primitive.Delegates.Delegate__3_MG_0
{
    public static partial class _Operations_
    {
        public static void Invoke<T1, T2, T3>(Action<T1, T2, T3> input, T1 arg1, T2 arg2, T3 arg3) => input(arg1, arg2, arg3);
    }
}

namespace _CoreLibBasics_.Control
{
    /// <summary>OnOpen: true on the first update after the node was created, and when Simulate is set.</summary>
    public sealed class OnOpenControl : IDisposable
    {
        bool opened;

        public static OnOpenControl Create(global::VL.Core.NodeContext context) => new OnOpenControl();
        public static OnOpenControl CreateDefault() => new OnOpenControl();

        public OnOpenControl Update(bool simulate, out bool onOpen)
        {
            onOpen = !opened || simulate;
            opened = true;
            return this;
        }

        public void Dispose() { }
    }
}
