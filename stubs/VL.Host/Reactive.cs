// Stand-in for the host's reactive defaults (_VL_Reactive_ Observable and Scheduler CreateDefault): the host program
// that loads this library is not available here. Called members only, with System.Reactive. VL.Lib.Reactive.HoldLatestCopy
// (the base of VL.OpenCV.HoldLatestCopy) is the source area's, taken over as it is so that the start builds.
using System;
using System.Threading;

namespace VL.Lib.Reactive
{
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
