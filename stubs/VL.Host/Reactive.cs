// Stand-in for the host's reactive runtime (VL.Lib.Reactive AsyncTask, AsyncLoop, HoldLatestCopy and the
// _VL_Reactive_ operations over them): the host program that loads this library is not available here. Called
// members only, doing the real work with System.Reactive and tasks.
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using VL.Core;

namespace VL.Lib.Reactive
{
    /// <summary>
    /// Runs a body on a worker task each time it is launched. The body's state is kept from one run to the next; each
    /// finished run pushes its result on <see cref="Output"/>.
    /// </summary>
    public sealed class AsyncTask<T> : IDisposable
    {
        readonly Subject<T> output = new Subject<T>();
        CancellationTokenSource cancellation;
        Task task;
        object state;
        bool hasState;
        int running;

        public IObservable<T> Output => output;
        public bool InProgress => Volatile.Read(ref running) > 0;

        public void Update<TState>(Func<TState> init, Func<TState, CancellationToken, Tuple<TState, T>> body, bool launch, bool cancel)
        {
            if (launch || cancel)
                Cancel();
            if (!launch)
                return;
            var source = cancellation = new CancellationTokenSource();
            Interlocked.Increment(ref running);
            var previous = task;
            task = Task.Run(() =>
            {
                try
                {
                    previous?.Wait();
                }
                catch { }
                try
                {
                    if (!hasState)
                    {
                        state = init();
                        hasState = true;
                    }
                    var result = body((TState)state, source.Token);
                    state = result.Item1;
                    if (!source.IsCancellationRequested)
                        output.OnNext(result.Item2);
                }
                catch (Exception e) { System.Diagnostics.Trace.TraceError(e.ToString()); }
                finally { Interlocked.Decrement(ref running); }
            });
        }

        void Cancel() => cancellation?.Cancel();

        public void Dispose()
        {
            Cancel();
            try { task?.Wait(); } catch { }
            (state as IDisposable)?.Dispose();
            output.OnCompleted();
        }
    }

    /// <summary>
    /// Runs a body over and over on a worker thread from Start until Stop, until the body asks to break, or until it
    /// is disposed. Each run starts from a fresh state made by the init function and disposes it at the end. Every
    /// iteration pushes its result on <see cref="Output"/>; the latest body handed to Update is the one called.
    /// </summary>
    public sealed class AsyncLoop<TState, T> : IDisposable
    {
        readonly Subject<T> output = new Subject<T>();
        volatile Func<TState, CancellationToken, Tuple<TState, T, bool>> body;
        CancellationTokenSource cancellation;
        Task task;
        volatile bool inProgress;

        public IObservable<T> Output => output;
        public bool InProgress => inProgress;

        public void Update(Func<TState> init, Func<TState, CancellationToken, Tuple<TState, T, bool>> body, bool start, bool stop)
        {
            this.body = body;
            if (start || stop)
                Stop();
            if (!start)
                return;
            var source = cancellation = new CancellationTokenSource();
            inProgress = true;
            task = Task.Factory.StartNew(() => Run(init, source.Token), TaskCreationOptions.LongRunning);
        }

        void Run(Func<TState> init, CancellationToken token)
        {
            var state = default(TState);
            try
            {
                state = init();
                while (!token.IsCancellationRequested)
                {
                    var result = body(state, token);
                    state = result.Item1;
                    output.OnNext(result.Item2);
                    if (result.Item3)
                        break;
                }
            }
            catch (Exception e) { System.Diagnostics.Trace.TraceError(e.ToString()); }
            finally
            {
                (state as IDisposable)?.Dispose();
                if (!token.IsCancellationRequested)
                    inProgress = false;
            }
        }

        void Stop()
        {
            cancellation?.Cancel();
            try { task?.Wait(); } catch { }
            inProgress = false;
        }

        public void Dispose()
        {
            Stop();
            output.OnCompleted();
        }
    }

    /// <summary>
    /// Holds a copy of the latest value that an observable pushed, made on the pushing thread, and hands it to the
    /// main thread on Update. A value that arrives before the last one was taken replaces it (a drop).
    /// </summary>
    public abstract class HoldLatestCopy<T, TCopy> : IDisposable
    {
        readonly object gate = new object();
        readonly TCopy initialResult;
        IObservable<T> source;
        IDisposable subscription;
        TCopy pending, result;
        bool hasPending;
        int drops;

        protected HoldLatestCopy(TCopy initialResult)
        {
            this.initialResult = result = initialResult;
        }

        /// <summary>Makes the copy of a pushed value, on the pushing thread.</summary>
        protected abstract TCopy Copy(T value);

        /// <summary>Frees a copy that is no longer handed out.</summary>
        protected virtual void Release(TCopy copy) { }

        /// <summary>
        /// The latest copy. Waits up to <paramref name="timeout"/> milliseconds for a new value when there is none;
        /// Reset goes back to the initial result. Swaps counts the values taken in this call, drops the values that
        /// were replaced before they were taken since the last call.
        /// </summary>
        public TCopy Update(IObservable<T> asyncNotifications, int timeout, bool reset, out int swaps, out int drops)
        {
            if (!ReferenceEquals(asyncNotifications, source))
            {
                subscription?.Dispose();
                source = asyncNotifications;
                subscription = source?.Subscribe(OnNext);
            }
            lock (gate)
            {
                if (reset)
                    Swap(initialResult);
                if (!hasPending && timeout > 0)
                    Monitor.Wait(gate, timeout);
                swaps = hasPending ? 1 : 0;
                if (hasPending)
                {
                    Swap(pending);
                    pending = default;
                    hasPending = false;
                }
                drops = this.drops;
                this.drops = 0;
                return result;
            }
        }

        void Swap(TCopy next)
        {
            if (!Equals(result, initialResult) && !Equals(result, next))
                Release(result);
            result = next;
        }

        void OnNext(T value)
        {
            var copy = Copy(value);
            lock (gate)
            {
                if (hasPending)
                {
                    Release(pending);
                    drops++;
                }
                pending = copy;
                hasPending = true;
                Monitor.PulseAll(gate);
            }
        }

        public virtual void Dispose()
        {
            subscription?.Dispose();
            lock (gate)
            {
                if (hasPending)
                    Release(pending);
                hasPending = false;
                Swap(initialResult);
            }
        }
    }
}

namespace _VL_Reactive_.Reactive.AsyncTask
{
    public static partial class _Operations_
    {
        public static void Create_H<T>(NodeContext Node_Context, out global::VL.Lib.Reactive.AsyncTask<T> Output_Out)
            => Output_Out = new global::VL.Lib.Reactive.AsyncTask<T>();

        public static void Update_H<T, TState>(global::VL.Lib.Reactive.AsyncTask<T> Input_In, Func<TState> Init_In,
            Func<TState, CancellationToken, Tuple<TState, T>> Body_In, bool Launch_In, bool Cancel_In,
            out global::VL.Lib.Reactive.AsyncTask<T> Output_Out, out IObservable<T> On_Completed_Out, out bool In_Progress_Out)
        {
            Input_In.Update(Init_In, Body_In, Launch_In, Cancel_In);
            Output_Out = Input_In;
            On_Completed_Out = Input_In.Output;
            // A run launched in this frame is in progress in this frame, however soon it ends.
            In_Progress_Out = Launch_In || Input_In.InProgress;
        }
    }
}

namespace _VL_Reactive_.Reactive.AsyncLoop
{
    public static partial class _Operations_
    {
        public static void Create_H<TState, T>(NodeContext Node_Context, out global::VL.Lib.Reactive.AsyncLoop<TState, T> Output_Out)
            => Output_Out = new global::VL.Lib.Reactive.AsyncLoop<TState, T>();

        public static void Update_H<TState, T>(global::VL.Lib.Reactive.AsyncLoop<TState, T> Input_In, Func<TState> Init_In,
            Func<TState, CancellationToken, Tuple<TState, T, bool>> Body_In, bool Start_In, bool Stop_In,
            out global::VL.Lib.Reactive.AsyncLoop<TState, T> Output_Out, out IObservable<T> Output_2_Out, out bool In_Progress_Out)
        {
            Input_In.Update(Init_In, Body_In, Start_In, Stop_In);
            Output_Out = Input_In;
            Output_2_Out = Input_In.Output;
            In_Progress_Out = Input_In.InProgress;
        }
    }
}

namespace _VL_Reactive_.Reactive.Observable
{
    public static partial class _Operations_
    {
        /// <summary>An observable that never pushes a value.</summary>
        public static IObservable<T> CreateDefault<T>() => global::System.Reactive.Linq.Observable.Never<T>();
    }
}

namespace _VL_Reactive_.Reactive.Scheduler
{
    public static partial class _Operations_
    {
        /// <summary>The scheduler that runs work at once on the calling thread.</summary>
        public static global::System.Reactive.Concurrency.IScheduler CreateDefault() => global::System.Reactive.Concurrency.Scheduler.Immediate;
    }
}
