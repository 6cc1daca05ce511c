// Stand-in for the host's HoldLatest (VL.Lib.Reactive): holds the last value an observable pushed, for the frame
// loop to read. The host program that loads this library is not available here. Called members only.
using System;
using VL.Core;

namespace VL.Lib.Reactive
{
    public sealed class HoldLatest<T> : IDisposable
    {
        readonly object gate = new object();
        readonly T initial;
        IObservable<T> source;
        IDisposable subscription;
        T value;
        bool received;

        public HoldLatest(T initial) { this.initial = value = initial; }

        /// <summary>Follows the observable (subscribing anew when it is another one); reset goes back to the initial value.</summary>
        public void Update(IObservable<T> notifications, bool reset)
        {
            if (!ReferenceEquals(notifications, source))
            {
                subscription?.Dispose();
                source = notifications;
                subscription = notifications?.Subscribe(v => { lock (gate) { value = v; received = true; } });
            }
            if (reset)
                lock (gate) { value = initial; received = false; }
        }

        /// <summary>The held value, and whether a new one came since the last call.</summary>
        public T GetData(out bool gotNew)
        {
            lock (gate)
            {
                gotNew = received;
                received = false;
                return value;
            }
        }

        public void Dispose() => subscription?.Dispose();
    }
}

namespace _VL_Reactive_.Reactive.HoldLatest
{
    using global::VL.Lib.Reactive;

    public static partial class _Operations_
    {
        public static void Create_H<T>(NodeContext Node_Context, T Initial_Value_In, out HoldLatest<T> Output_Out) => Output_Out = new HoldLatest<T>(Initial_Value_In);

        public static void Update_H<T>(HoldLatest<T> Input_In, IObservable<T> Async_Notifications_In, bool Reset_In, out HoldLatest<T> Output_Out)
        {
            Input_In.Update(Async_Notifications_In, Reset_In);
            Output_Out = Input_In;
        }

        public static void GetData_H<T>(HoldLatest<T> Input_In, out HoldLatest<T> Output_Out, out T Value_Out, out bool On_Data_Out)
        {
            Value_Out = Input_In.GetData(out On_Data_Out);
            Output_Out = Input_In;
        }
    }
}
