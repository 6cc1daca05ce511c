// Stand-in for the host's reactive nodes used by the chessboard corner finders (ReactiveTimer, Where) and
// two-item tuple operations: the host program that loads this library is not available here. Called members only.
// Each node hands out the same observable from frame to frame while its inputs stay, and applies the delegate of
// the latest frame.
using System;
using System.Reactive.Linq;
using VL.Core;

namespace _VL_Reactive_.Reactive
{
    /// <summary>Ticks after the due time, then every period.</summary>
    public sealed class ReactiveTimer : IDisposable
    {
        TimeSpan dueTime, period;
        IObservable<long> ticks;

        public static ReactiveTimer Create(NodeContext Node_Context) => new ReactiveTimer();

        public ReactiveTimer Update(TimeSpan Due_Time_In, TimeSpan Period_In, out IObservable<long> Output_Out, out bool Changed_Out)
        {
            Changed_Out = ticks is null || dueTime != Due_Time_In || period != Period_In;
            if (Changed_Out)
            {
                dueTime = Due_Time_In;
                period = Period_In;
                ticks = global::System.Reactive.Linq.Observable.Timer(Due_Time_In, Period_In).Publish().RefCount();
            }
            Output_Out = ticks;
            return this;
        }

        public void Dispose() { }
    }

    /// <summary>Lets through the notifications for which the predicate of the latest frame holds.</summary>
    public sealed class Where_EkOSuQ2SNXuLp8x04fZw4t<TObservable, T> : IDisposable
    {
        IObservable<T> source, output;
        volatile Func<T, bool> predicate;

        public static Where_EkOSuQ2SNXuLp8x04fZw4t<TObservable, T> Create<TAdaptive>(NodeContext Node_Context) => new Where_EkOSuQ2SNXuLp8x04fZw4t<TObservable, T>();

        public Where_EkOSuQ2SNXuLp8x04fZw4t<TObservable, T> Update<TAdaptive>(IObservable<T> Input_In, Func<T, bool> Predicate_In, out IObservable<T> Output_Out, out bool Changed_Out)
        {
            predicate = Predicate_In;
            Changed_Out = output is null || !ReferenceEquals(source, Input_In);
            if (Changed_Out)
            {
                source = Input_In;
                output = Input_In.Where(v => predicate(v));
            }
            Output_Out = output;
            return this;
        }

        public void Dispose() { }
    }
}

namespace _CoreLibBasics_.Primitive.Tuple__2_Items
{
    using global::System;

    public static partial class _Operations_
    {
        /// <summary>A tuple of the default values that the adaptive struct gives for each item type.</summary>
        public static Tuple<T1, T2> CreateDefault<T1, T2, TAdaptive>()
            where TAdaptive : struct, IAdaptiveCreateDefault<T1>, IAdaptiveCreateDefault<T2>
        {
            ((IAdaptiveCreateDefault<T1>)default(TAdaptive)).CreateDefault(out var item1);
            ((IAdaptiveCreateDefault<T2>)default(TAdaptive)).CreateDefault(out var item2);
            return Tuple.Create(item1, item2);
        }

        public static void Tuple_Create<T1, T2>(T1 Item1_In, T2 Item2_In, out Tuple<T1, T2> Output_Out) => Output_Out = Tuple.Create(Item1_In, Item2_In);

        public static void Tuple_Split<T1, T2>(Tuple<T1, T2> Input_In, out T1 Item1_Out, out T2 Item2_Out)
        {
            Item1_Out = Input_In.Item1;
            Item2_Out = Input_In.Item2;
        }
    }
}
