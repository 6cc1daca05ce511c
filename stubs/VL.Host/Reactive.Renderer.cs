// Stand-in for the host's reactive library (VL.Lib.Reactive ForEach region and EventBridge, the _VL_Reactive_
// operations Throttle, ObserveOn, CurrentSynchronizationContext, EventPattern.EventArgs), as far
// as the Renderer node calls them: the host program is not available here. Called members
// only, over System.Reactive.
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;

namespace VL.Lib.Reactive
{
    /// <summary>
    /// The reactive ForEach region: stays subscribed to its input and runs the region on every event, with the state
    /// the last run left (made by the create function on the first event or after a reset); the region's results go
    /// out as events.
    /// </summary>
    public sealed class ForEach<TState, TIn, TOut> : IDisposable
    {
        readonly object gate = new object();
        readonly Subject<TOut> output = new Subject<TOut>();
        IObservable<TIn> input;
        IDisposable subscription;
        TState state;
        bool hasState;
        Func<TState> create;
        Func<TState, TIn, Tuple<TState, TOut>> update;

        public IObservable<TOut> Output => output;

        /// <summary>The region of the latest frame runs on the events (it sees that frame's values).</summary>
        public void Update(IObservable<TIn> input, bool reset, Func<TState> create, Func<TState, TIn, Tuple<TState, TOut>> update)
        {
            lock (gate)
                (this.create, this.update) = (create, update);
            if (reset)
                lock (gate)
                    DisposeState();
            if (input == this.input && subscription != null)
                return;
            subscription?.Dispose();
            this.input = input;
            subscription = input?.Subscribe(value =>
            {
                lock (gate)
                {
                    if (!hasState)
                    {
                        state = this.create();
                        hasState = true;
                    }
                    var result = this.update(state, value);
                    state = result.Item1;
                    output.OnNext(result.Item2);
                }
            });
        }

        void DisposeState()
        {
            (state as IDisposable)?.Dispose();
            state = default;
            hasState = false;
        }

        public void Dispose()
        {
            subscription?.Dispose();
            lock (gate)
                DisposeState();
            output.OnCompleted();
        }
    }

    public static class EventBridge
    {
        /// <summary>The events of the named .NET event of the object.</summary>
        public static IObservable<System.Reactive.EventPattern<TEventArgs>> FromEventPattern<TEventArgs>(object target, string eventName)
            => Observable.FromEventPattern<TEventArgs>(target, eventName);
    }
}

namespace _VL_Reactive_.Reactive.ForEach
{
    public static partial class _Operations_
    {
        public static void Create_H<TState, TIn, TOut>(global::VL.Core.NodeContext context, out global::VL.Lib.Reactive.ForEach<TState, TIn, TOut> output)
            => output = new global::VL.Lib.Reactive.ForEach<TState, TIn, TOut>();

        public static void Update_H<TState, TIn, TOut>(global::VL.Lib.Reactive.ForEach<TState, TIn, TOut> input, IObservable<TIn> messages, bool reset, Func<TState> create, Func<TState, TIn, Tuple<TState, TOut>> update, out global::VL.Lib.Reactive.ForEach<TState, TIn, TOut> output, out IObservable<TOut> result)
        {
            input.Update(messages, reset, create, update);
            output = input;
            result = input.Output;
        }
    }
}

namespace _VL_Reactive_.Reactive
{
    /// <summary>ObserveOn: the input's events delivered on the scheduler (the same output while input and scheduler stay).</summary>
    public sealed class ObserveOn_F4mUOvKeVLAMR1yATfEJEA<TObservable, T, TScheduler> : IDisposable
    {
        IObservable<T> input;
        IScheduler scheduler;
        IObservable<T> output;

        public static ObserveOn_F4mUOvKeVLAMR1yATfEJEA<TObservable, T, TScheduler> Create<TAdaptive>(global::VL.Core.NodeContext context) => new ObserveOn_F4mUOvKeVLAMR1yATfEJEA<TObservable, T, TScheduler>();
        public static ObserveOn_F4mUOvKeVLAMR1yATfEJEA<TObservable, T, TScheduler> CreateDefault<TAdaptive>() => new ObserveOn_F4mUOvKeVLAMR1yATfEJEA<TObservable, T, TScheduler>();

        public ObserveOn_F4mUOvKeVLAMR1yATfEJEA<TObservable, T, TScheduler> Update<TAdaptive>(IObservable<T> input, IScheduler scheduler, out IObservable<T> output)
        {
            if (input != this.input || scheduler != this.scheduler || this.output is null)
            {
                this.input = input;
                this.scheduler = scheduler;
                this.output = input.ObserveOn(scheduler);
            }
            output = this.output;
            return this;
        }

        public void Dispose() { }
    }
}

namespace _VL_Reactive_.Reactive.Observable
{
    public static partial class _Operations_
    {
        public static void Throttle<T>(IObservable<T> input, TimeSpan dueTime, out IObservable<T> output)
            => output = global::System.Reactive.Linq.Observable.Throttle(input, dueTime);
    }
}

namespace _VL_Reactive_.Reactive.Scheduler
{
    public static partial class _Operations_
    {
        /// <summary>The scheduler of the calling thread's synchronization context (the thread's own queue where it has none).</summary>
        public static void CurrentSynchronizationContext(out IScheduler scheduler)
            => scheduler = SynchronizationContext.Current is SynchronizationContext context ? new SynchronizationContextScheduler(context) : (IScheduler)CurrentThreadScheduler.Instance;
    }
}

namespace _VL_Reactive_.Reactive.EventPattern
{
    public static partial class _Operations_
    {
        public static void EventArgs<TSender, TEventArgs>(System.Reactive.EventPattern<TSender, TEventArgs> input, out TEventArgs eventArgs)
            => eventArgs = input.EventArgs;
    }
}
