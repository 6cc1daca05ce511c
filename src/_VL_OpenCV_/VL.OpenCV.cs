/*
 * Connects the OpenCV library to the VL host and supplies the per-type operations that generic VL
 * code calls. The initializer declares the two core-library initializers as dependencies and adds
 * a path entry; at configure time it registers the library's services on the host factory. The
 * adaptive struct implements arithmetic, comparison, constant and default-creation interfaces for
 * float, double, int, Vector2 and several OpenCV and system types, and forwards each call to the
 * matching core-library operation. The static lookup class provides ==, !=, |, & and ^ for four
 * VL.OpenCV types, plus default constructors for many library types. Every method returns its
 * result through an out parameter, and none of them keeps state between calls.
 */
namespace _VL_OpenCV_ {
    /// <summary>
    /// The initializer passes its own type as the generic argument of PatchedAssemblyInitializer,
    /// so the base class works with this exact initializer type. Both overrides do their own work
    /// first and call the base implementation last.
    /// </summary>
    public sealed class AwLbD6sm3YSNSEVWaY0WSTInitializer : global::VL.Core.CompilerServices.PatchedAssemblyInitializer<global::_VL_OpenCV_.AwLbD6sm3YSNSEVWaY0WSTInitializer> {
        
        /// <summary>
        /// Builds the collector's list in a fixed order: the two core-library initializers, then
        /// the path entry, then whatever the base method adds. Anything the base collects therefore
        /// comes after these entries.
        /// </summary>
        public sealed override void CollectDependencies(global::VL.Core.CompilerServices.DependencyCollector collector) {
            // Each dependency is taken from the Default member of AssemblyInitializer<T>, not
            // built with new. Removing this line drops the core library from what the collector is
            // told this assembly needs.
            collector.AddDependency(global::VL.Core.CompilerServices.AssemblyInitializer<global::_VL_CoreLib_.LMFQrbYrtQvO4pn4vSywS3Initializer>.Default);
            // The Windows-specific core library is a separate dependency from the one above, so
            // each line must stay on its own.
            collector.AddDependency(global::VL.Core.CompilerServices.AssemblyInitializer<global::_VL_CoreLib_Windows_.HylXxkKPeF0O6LWz4fSQKoInitializer>.Default);
            // Registers a path entry naming VL.OpenCV with the same collector that received the
            // two dependencies.
            collector.AddPath("", "VL.OpenCV");
            base.CollectDependencies(collector);
        }
        
        /// <summary>
        /// Runs during host configuration. It registers the library's services before
        /// base.Configure runs, so the registration comes before whatever the base step does.
        /// </summary>
        public sealed override void Configure(global::VL.Core.AppHost appHost) {
            // RegisterServices_H receives only the host's Factory, not the whole AppHost. The set
            // of services registered is decided inside the OpenCV Utils operations.
            global::_VL_OpenCV_.OpenCV.Utils._Operations_.RegisterServices_H(appHost.Factory);
            // Called last, after registration, so the base's own configuration follows this
            // library's setup.
            base.Configure(appHost);
        }
    }
    /// <summary>
    /// The struct has no fields, so any instance, including a default one, behaves the same.
    /// Generic core routines receive it as a type argument (see Clamp_UnitRange, Max, Min and the
    /// tuple default below). Any operation those routines look up through that type argument
    /// resolves to a member of this struct. Renaming or removing a member breaks the matching
    /// interface on this declaration.
    /// </summary>
    public struct __AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST : _CoreLibBasics_.Math.IAdaptiveOperatorMultiply<float>, _CoreLibBasics_.Math.IAdaptiveOperatorMinus<float>, _CoreLibBasics_.Math.IAdaptiveOperatorPlus<float>, _CoreLibBasics_.Math.IAdaptiveOperatorDivide<float>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<int>, _CoreLibBasics_.Math.IAdaptiveOperatorGreater<int>, _CoreLibBasics_.Math.Ranges.IAdaptiveClamp_UnitRange<float>, _CoreLibBasics_.Math.IAdaptiveOne<float>, _CoreLibBasics_.Math.IAdaptiveZero<float>, _CoreLibBasics_.Math.IAdaptiveOperatorLess<float>, _CoreLibBasics_.Math.IAdaptiveMax<int>, _CoreLibBasics_.Math.IAdaptiveMin<int>, _CoreLibBasics_.Math.IAdaptiveOperatorLess<int>, _CoreLibBasics_.Math.IAdaptiveOperatorGreater<float>, _CoreLibBasics_.Math.IAdaptiveOperatorMultiply<double>, _CoreLibBasics_.Math.IAdaptiveOperatorMinus<double>, _CoreLibBasics_.Math.IAdaptiveOperatorPlus<double>, _CoreLibBasics_.Math.Ranges.IAdaptiveClamp_UnitRange<double>, _CoreLibBasics_.Math.IAdaptiveOne<double>, _CoreLibBasics_.Math.IAdaptiveZero<double>, _CoreLibBasics_.Math.IAdaptiveOperatorLess<double>, _CoreLibBasics_.Math.IAdaptiveOperatorDivide<double>, _CoreLibBasics_.Math.IAdaptiveMax<float>, _CoreLibBasics_.Math.IAdaptiveMin<float>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<bool>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<double>, _CoreLibBasics_.Math.IAdaptiveOperatorGreater<double>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<System.Tuple<int, float, float>>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<float>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<VL.Lib.IO.Path>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<OpenCvSharp.Tracker>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<System.IObservable<System.Drawing.Rectangle>>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<System.Reactive.Concurrency.IScheduler>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<System.Windows.Forms.FormClosingEventArgs>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<VL.Lib.Collections.Spread<Stride.Core.Mathematics.Vector2>>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<System.IObservable<long>>, _CoreLibBasics_.Math.IAdaptiveOperatorMultiply<Stride.Core.Mathematics.Vector2>, _CoreLibBasics_.Math.IAdaptiveOperatorMinus<Stride.Core.Mathematics.Vector2>, _CoreLibBasics_.Math.IAdaptiveOperatorPlus<Stride.Core.Mathematics.Vector2>, _CoreLibBasics_.Math.IAdaptiveOperatorDivide<Stride.Core.Mathematics.Vector2>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<global::VL.OpenCV.PedestrianDetectorType>, _CoreLibBasics_.Math.IAdaptiveZero<Stride.Core.Mathematics.Vector2>, _CoreLibBasics_.Math.IAdaptiveOperatorDivide_Scale<Stride.Core.Mathematics.Vector2>, _CoreLibBasics_.Math.IAdaptiveOperatorEquals<OpenCvSharp.Mat>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<OpenCvSharp.Mat>, _CoreLibBasics_.Primitive.IAdaptiveCreateDefault<OpenCvSharp.Face.FaceRecognizer>, _CoreLibBasics_.Math.IAdaptiveOperatorEquals<OpenCvSharp.Face.Facemark> {
        // Float arithmetic forwards both operands unchanged to the Float32 core operation, stores
        // its out value in a local, then copies that into Output_Out. No conversion, range check
        // or zero-divisor check happens at this level.
        public   void OperatorMultiply(float Input_In, float Input_2_In, out float Output_Out) {
            global::_CoreLibBasics_.Primitive.Float32._Operations_.OperatorMultiply(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void OperatorMinus(float Input_In, float Input_2_In, out float Output_Out) {
            global::_CoreLibBasics_.Primitive.Float32._Operations_.OperatorMinus(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void OperatorPlus(float Input_In, float Input_2_In, out float Output_Out) {
            global::_CoreLibBasics_.Primitive.Float32._Operations_.OperatorPlus(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // The float divisor reaches the Float32 divide unchanged, so a zero divisor yields
        // whatever that operation produces.
        public   void OperatorDivide(float Input_In, float Input_2_In, out float Output_Out) {
            global::_CoreLibBasics_.Primitive.Float32._Operations_.OperatorDivide(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // Int default comes from CreateDefault_Generic<Int32>. The same generic route serves bool,
        // double, float, Tracker, FormClosingEventArgs, PedestrianDetectorType, Mat and
        // FaceRecognizer below. Path, the two observables, the scheduler, the Spread and the tuple
        // use type-specific CreateDefault operations instead.
        public   void CreateDefault(out int Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::System.Int32>(out var __return__1);
            Output_Out = __return__1;
        }
        
        // Int comparison goes to the Integer32 core operation and yields a bool. It is one of the
        // int comparisons the generic int Max and Min can resolve through this struct.
        public   void OperatorGreater(int Input_In, int Input_2_In, out bool Result_Out) {
            global::_CoreLibBasics_.Primitive.Integer32._Operations_.OperatorGreater(Input_In, Input_2_In, out var __return__1);
            Result_Out = __return__1;
        }
        
        // Passes this struct itself as the implementation type, so the generic clamp obtains any
        // float operation it needs from this struct's members. These include One, Zero,
        // OperatorLess and OperatorGreater for float.
        public   void Clamp_UnitRange(float Input_In, out float Output_Out) {
            global::_CoreLibBasics_.Math.Ranges.Generic._Operations_.Clamp_UnitRange<global::System.Single, global::_VL_OpenCV_.__AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>(Input_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // Float one constant from the Float32 core operation; it can be reached through this
        // struct by generic routines such as the clamp.
        public   void One(out float One_Out) {
            global::_CoreLibBasics_.Primitive.Float32._Operations_.One(out var __return__1);
            One_Out = __return__1;
        }
        
        // Float zero constant, paired with One above; generic range code can reach both through
        // this struct.
        public   void Zero(out float Zero_Out) {
            global::_CoreLibBasics_.Primitive.Float32._Operations_.Zero(out var __return__1);
            Zero_Out = __return__1;
        }
        
        // Float less-than from the Float32 core operation, returned as a bool. Generic routines
        // given this struct as their type argument can resolve it.
        public   void OperatorLess(float Input_In, float Input_2_In, out bool Result_Out) {
            global::_CoreLibBasics_.Primitive.Float32._Operations_.OperatorLess(Input_In, Input_2_In, out var __return__1);
            Result_Out = __return__1;
        }
        
        // Int maximum comes from the generic Max, with this struct as its implementation type. Any
        // int comparison the routine needs therefore comes from the int OperatorGreater or
        // OperatorLess defined in this struct.
        public   void Max(int Input_In, int Input_2_In, out int Output_Out) {
            global::_CoreLibBasics_.Math.Ranges.Generic._Operations_.Max<global::System.Int32, global::_VL_OpenCV_.__AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // Int minimum uses the same generic route as Max, with this struct as its implementation
        // type, so both rely on the same int comparison members.
        public   void Min(int Input_In, int Input_2_In, out int Output_Out) {
            global::_CoreLibBasics_.Math.Ranges.Generic._Operations_.Min<global::System.Int32, global::_VL_OpenCV_.__AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void OperatorLess(int Input_In, int Input_2_In, out bool Result_Out) {
            global::_CoreLibBasics_.Primitive.Integer32._Operations_.OperatorLess(Input_In, Input_2_In, out var __return__1);
            Result_Out = __return__1;
        }
        
        // Float greater-than, the counterpart of float OperatorLess. Both are available to the
        // generic float clamp, Max and Min.
        public   void OperatorGreater(float Input_In, float Input_2_In, out bool Result_Out) {
            global::_CoreLibBasics_.Primitive.Float32._Operations_.OperatorGreater(Input_In, Input_2_In, out var __return__1);
            Result_Out = __return__1;
        }
        
        // Double operations repeat the float set and forward to the Float64 core operations
        // instead. Overloads are told apart only by parameter type, so the order of members in the
        // struct does not matter.
        public   void OperatorMultiply(double Input_In, double Input_2_In, out double Output_Out) {
            global::_CoreLibBasics_.Primitive.Float64._Operations_.OperatorMultiply(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void OperatorMinus(double Input_In, double Input_2_In, out double Output_Out) {
            global::_CoreLibBasics_.Primitive.Float64._Operations_.OperatorMinus(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void OperatorPlus(double Input_In, double Input_2_In, out double Output_Out) {
            global::_CoreLibBasics_.Primitive.Float64._Operations_.OperatorPlus(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // Double clamp, with this struct as the implementation type. The double One, Zero,
        // OperatorLess and OperatorGreater defined here are what it can resolve.
        public   void Clamp_UnitRange(double Input_In, out double Output_Out) {
            global::_CoreLibBasics_.Math.Ranges.Generic._Operations_.Clamp_UnitRange<global::System.Double, global::_VL_OpenCV_.__AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>(Input_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void One(out double One_Out) {
            global::_CoreLibBasics_.Primitive.Float64._Operations_.One(out var __return__1);
            One_Out = __return__1;
        }
        
        public   void Zero(out double Zero_Out) {
            global::_CoreLibBasics_.Primitive.Float64._Operations_.Zero(out var __return__1);
            Zero_Out = __return__1;
        }
        
        public   void OperatorLess(double Input_In, double Input_2_In, out bool Result_Out) {
            global::_CoreLibBasics_.Primitive.Float64._Operations_.OperatorLess(Input_In, Input_2_In, out var __return__1);
            Result_Out = __return__1;
        }
        
        // Double division is declared apart from the other double arithmetic. It still forwards
        // straight to Float64 with the operands unchanged.
        public   void OperatorDivide(double Input_In, double Input_2_In, out double Output_Out) {
            global::_CoreLibBasics_.Primitive.Float64._Operations_.OperatorDivide(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // Float maximum via the generic Max with this struct as implementation type. Any float
        // comparison it resolves is one of the float comparison members of this struct.
        public   void Max(float Input_In, float Input_2_In, out float Output_Out) {
            global::_CoreLibBasics_.Math.Ranges.Generic._Operations_.Max<global::System.Single, global::_VL_OpenCV_.__AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // Float minimum, mirroring the float Max above through the same generic routine and type
        // argument.
        public   void Min(float Input_In, float Input_2_In, out float Output_Out) {
            global::_CoreLibBasics_.Math.Ranges.Generic._Operations_.Min<global::System.Single, global::_VL_OpenCV_.__AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void CreateDefault(out bool Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::System.Boolean>(out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void CreateDefault(out double Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::System.Double>(out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void OperatorGreater(double Input_In, double Input_2_In, out bool Result_Out) {
            global::_CoreLibBasics_.Primitive.Float64._Operations_.OperatorGreater(Input_In, Input_2_In, out var __return__1);
            Result_Out = __return__1;
        }
        
        // The tuple default also receives this struct as a type argument. Any per-item default it
        // resolves that way comes from this struct's own CreateDefault members for int and float.
        public   void CreateDefault(out global::System.Tuple<int, float, float> Output_Out) {
            var __return__1 = global::_CoreLibBasics_.Primitive.Tuple__3_Items._Operations_.CreateDefault<global::System.Int32, global::System.Single, global::System.Single, global::_VL_OpenCV_.__AdaptiveImplementations__AwLbD6sm3YSNSEVWaY0WST>();
            Output_Out = __return__1;
        }
        
        public   void CreateDefault(out float Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::System.Single>(out var __return__1);
            Output_Out = __return__1;
        }
        
        // Path default comes from the IO Path core operation, not from the generic default route.
        public   void CreateDefault(out global::VL.Lib.IO.Path Output_Out) {
            var __return__1 = global::_CoreLibBasics_.IO.Path._Operations_.CreateDefault();
            Output_Out = __return__1;
        }
        
        public   void CreateDefault(out global::OpenCvSharp.Tracker Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::OpenCvSharp.Tracker>(out var __return__1);
            Output_Out = __return__1;
        }
        
        // Observable default for Rectangle comes from the Reactive Observable CreateDefault. The
        // observable of long below uses the same operation with Int64.
        public   void CreateDefault(out global::System.IObservable<global::System.Drawing.Rectangle> Output_Out) {
            var __return__1 = global::_VL_Reactive_.Reactive.Observable._Operations_.CreateDefault<global::System.Drawing.Rectangle>();
            Output_Out = __return__1;
        }
        
        // Scheduler default comes from the Reactive Scheduler operation, so its value depends on
        // that operation rather than on the generic default route.
        public   void CreateDefault(out global::System.Reactive.Concurrency.IScheduler Output_Out) {
            var __return__1 = global::_VL_Reactive_.Reactive.Scheduler._Operations_.CreateDefault();
            Output_Out = __return__1;
        }
        
        // FormClosingEventArgs default goes through the generic route like the value types above.
        // What it returns for this reference type is up to that generic operation.
        public   void CreateDefault(out global::System.Windows.Forms.FormClosingEventArgs Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::System.Windows.Forms.FormClosingEventArgs>(out var __return__1);
            Output_Out = __return__1;
        }
        
        // Spread of Vector2 default comes from the Collections Spread operation for that element
        // type.
        public   void CreateDefault(out global::VL.Lib.Collections.Spread<global::Stride.Core.Mathematics.Vector2> Output_Out) {
            var __return__1 = global::_VL_Collections_.Collections.Spread._Operations_.CreateDefault<global::Stride.Core.Mathematics.Vector2>();
            Output_Out = __return__1;
        }
        
        // Long observable default, from the same Reactive operation as the Rectangle observable
        // with Int64 as the element type.
        public   void CreateDefault(out global::System.IObservable<long> Output_Out) {
            var __return__1 = global::_VL_Reactive_.Reactive.Observable._Operations_.CreateDefault<global::System.Int64>();
            Output_Out = __return__1;
        }
        
        // Vector2 arithmetic takes two Vector2 operands and forwards them to the 2D Vector2 core
        // operations. Dividing by a single float uses OperatorDivide_Scale instead.
        public   void OperatorMultiply(global::Stride.Core.Mathematics.Vector2 Input_In, global::Stride.Core.Mathematics.Vector2 Input_2_In, out global::Stride.Core.Mathematics.Vector2 Output_Out) {
            global::_CoreLibBasics_._2D.Vector2._Operations_.OperatorMultiply(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void OperatorMinus(global::Stride.Core.Mathematics.Vector2 Input_In, global::Stride.Core.Mathematics.Vector2 Input_2_In, out global::Stride.Core.Mathematics.Vector2 Output_Out) {
            global::_CoreLibBasics_._2D.Vector2._Operations_.OperatorMinus(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        public   void OperatorPlus(global::Stride.Core.Mathematics.Vector2 Input_In, global::Stride.Core.Mathematics.Vector2 Input_2_In, out global::Stride.Core.Mathematics.Vector2 Output_Out) {
            global::_CoreLibBasics_._2D.Vector2._Operations_.OperatorPlus(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // Vector-by-vector division. Both operands reach the core operation unchanged, with no
        // check on their components.
        public   void OperatorDivide(global::Stride.Core.Mathematics.Vector2 Input_In, global::Stride.Core.Mathematics.Vector2 Input_2_In, out global::Stride.Core.Mathematics.Vector2 Output_Out) {
            global::_CoreLibBasics_._2D.Vector2._Operations_.OperatorDivide(Input_In, Input_2_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // PedestrianDetectorType default via the generic route. The static lookup class below has
        // an identical call, so a change to one should be made to the other.
        public   void CreateDefault(out global::VL.OpenCV.PedestrianDetectorType Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.PedestrianDetectorType>(out var __return__1);
            Output_Out = __return__1;
        }
        
        // Vector2 zero from the 2D core operation. It is the only Vector2 constant this struct
        // supplies.
        public   void Zero(out global::Stride.Core.Mathematics.Vector2 Zero_Out) {
            global::_CoreLibBasics_._2D.Vector2._Operations_.Zero(out var __return__1);
            Zero_Out = __return__1;
        }
        
        // Divides a Vector2 by one float scalar. This is the only member whose two inputs have
        // different types, and it implements IAdaptiveOperatorDivide_Scale<Vector2>.
        public   void OperatorDivide_Scale(global::Stride.Core.Mathematics.Vector2 Input_In, float Scalar_In, out global::Stride.Core.Mathematics.Vector2 Output_Out) {
            global::_CoreLibBasics_._2D.Vector2._Operations_.OperatorDivide_Scale(Input_In, Scalar_In, out var __return__1);
            Output_Out = __return__1;
        }
        
        // Both Mats are cast to object before the call, so the compiler binds to the object-level
        // OperatorEquals rather than any Mat-specific overload. Null inputs pass through as null
        // object references.
        public   void OperatorEquals(global::OpenCvSharp.Mat Input_In, global::OpenCvSharp.Mat Input_2_In, out bool Result_Out) {
            global::_CoreLibBasics_.Primitive.Object._Operations_.OperatorEquals((global::System.Object)Input_In, (global::System.Object)Input_2_In, out var __return__1);
            Result_Out = __return__1;
        }
        
        // Mat default via the generic route. It matches the static Mat CreateDefault in the lookup
        // class.
        public   void CreateDefault(out global::OpenCvSharp.Mat Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::OpenCvSharp.Mat>(out var __return__1);
            Output_Out = __return__1;
        }
        
        // FaceRecognizer default via the same generic route as Mat and Tracker.
        public   void CreateDefault(out global::OpenCvSharp.Face.FaceRecognizer Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::OpenCvSharp.Face.FaceRecognizer>(out var __return__1);
            Output_Out = __return__1;
        }
        
        // Facemark equality uses the same object-cast route as Mat. It is the only Facemark
        // operation here, because the struct declares no default creation for Facemark.
        public   void OperatorEquals(global::OpenCvSharp.Face.Facemark Input_In, global::OpenCvSharp.Face.Facemark Input_2_In, out bool Result_Out) {
            global::_CoreLibBasics_.Primitive.Object._Operations_.OperatorEquals((global::System.Object)Input_In, (global::System.Object)Input_2_In, out var __return__1);
            Result_Out = __return__1;
        }
    }
    
    /// <summary>
    /// Static class with no fields, so its methods hold no state. It gives the four VL.OpenCV types
    /// MatType, SobelKSize, BoardCornersAxes and PedestrianDetectorType the five operators ==, !=,
    /// |, &amp; and ^. It also holds default constructors for many OpenCV-related types. Like the
    /// struct, each method writes its result into an out parameter.
    /// </summary>
    public static class __AdaptiveNodeLookup__AwLbD6sm3YSNSEVWaY0WST {
        /// <summary>
        /// Uses the type's own == operator. If the type is integer-backed, two values are equal
        /// only when their underlying numbers match: underlying 3 and 3 give true, 3 and 4 give
        /// false.
        /// </summary>
        public static void OperatorEquals(global::VL.OpenCV.MatType Input_In, global::VL.OpenCV.MatType Input_2_In, out bool Result_Out) {
            var __return__1 = Input_In == Input_2_In;
            Result_Out = __return__1;
        }
        
        public static void OperatorEquals(global::VL.OpenCV.SobelKSize Input_In, global::VL.OpenCV.SobelKSize Input_2_In, out bool Result_Out) {
            var __return__1 = Input_In == Input_2_In;
            Result_Out = __return__1;
        }
        
        public static void OperatorEquals(global::VL.OpenCV.BoardCornersAxes Input_In, global::VL.OpenCV.BoardCornersAxes Input_2_In, out bool Result_Out) {
            var __return__1 = Input_In == Input_2_In;
            Result_Out = __return__1;
        }
        
        public static void OperatorEquals(global::VL.OpenCV.PedestrianDetectorType Input_In, global::VL.OpenCV.PedestrianDetectorType Input_2_In, out bool Result_Out) {
            var __return__1 = Input_In == Input_2_In;
            Result_Out = __return__1;
        }
        
        /// <summary>
        /// Uses the type's own != operator. If the type is integer-backed, it is the exact negation
        /// of OperatorEquals above: underlying 3 and 4 give true.
        /// </summary>
        public static void NE(global::VL.OpenCV.MatType Input_In, global::VL.OpenCV.MatType Input_2_In, out bool Result_Out) {
            var __return__1 = Input_In != Input_2_In;
            Result_Out = __return__1;
        }
        
        public static void NE(global::VL.OpenCV.SobelKSize Input_In, global::VL.OpenCV.SobelKSize Input_2_In, out bool Result_Out) {
            var __return__1 = Input_In != Input_2_In;
            Result_Out = __return__1;
        }
        
        public static void NE(global::VL.OpenCV.BoardCornersAxes Input_In, global::VL.OpenCV.BoardCornersAxes Input_2_In, out bool Result_Out) {
            var __return__1 = Input_In != Input_2_In;
            Result_Out = __return__1;
        }
        
        public static void NE(global::VL.OpenCV.PedestrianDetectorType Input_In, global::VL.OpenCV.PedestrianDetectorType Input_2_In, out bool Result_Out) {
            var __return__1 = Input_In != Input_2_In;
            Result_Out = __return__1;
        }
        
        /// <summary>
        /// Bitwise OR via the type's | operator. If the type is integer-backed, underlying 0b0101
        /// and 0b0011 give 0b0111. The result may not match any single named value of the type.
        /// </summary>
        public static void OperatorBitwiseOr(global::VL.OpenCV.MatType Input_In, global::VL.OpenCV.MatType Input_2_In, out global::VL.OpenCV.MatType Output_Out) {
            var __return__1 = Input_In | Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseOr(global::VL.OpenCV.SobelKSize Input_In, global::VL.OpenCV.SobelKSize Input_2_In, out global::VL.OpenCV.SobelKSize Output_Out) {
            var __return__1 = Input_In | Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseOr(global::VL.OpenCV.BoardCornersAxes Input_In, global::VL.OpenCV.BoardCornersAxes Input_2_In, out global::VL.OpenCV.BoardCornersAxes Output_Out) {
            var __return__1 = Input_In | Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseOr(global::VL.OpenCV.PedestrianDetectorType Input_In, global::VL.OpenCV.PedestrianDetectorType Input_2_In, out global::VL.OpenCV.PedestrianDetectorType Output_Out) {
            var __return__1 = Input_In | Input_2_In;
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// Bitwise AND via the type's &amp; operator. If the type is integer-backed, 0b0101 and
        /// 0b0011 give 0b0001. Values with no shared bits give underlying zero.
        /// </summary>
        public static void OperatorBitwiseAnd(global::VL.OpenCV.MatType Input_In, global::VL.OpenCV.MatType Input_2_In, out global::VL.OpenCV.MatType Output_Out) {
            var __return__1 = Input_In & Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseAnd(global::VL.OpenCV.SobelKSize Input_In, global::VL.OpenCV.SobelKSize Input_2_In, out global::VL.OpenCV.SobelKSize Output_Out) {
            var __return__1 = Input_In & Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseAnd(global::VL.OpenCV.BoardCornersAxes Input_In, global::VL.OpenCV.BoardCornersAxes Input_2_In, out global::VL.OpenCV.BoardCornersAxes Output_Out) {
            var __return__1 = Input_In & Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseAnd(global::VL.OpenCV.PedestrianDetectorType Input_In, global::VL.OpenCV.PedestrianDetectorType Input_2_In, out global::VL.OpenCV.PedestrianDetectorType Output_Out) {
            var __return__1 = Input_In & Input_2_In;
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// Bitwise XOR via the type's ^ operator. If the type is integer-backed, 0b0101 and 0b0011
        /// give 0b0110, and XOR-ing that result with 0b0011 again restores 0b0101.
        /// </summary>
        public static void OperatorBitwiseExclusiveOr(global::VL.OpenCV.MatType Input_In, global::VL.OpenCV.MatType Input_2_In, out global::VL.OpenCV.MatType Output_Out) {
            var __return__1 = Input_In ^ Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseExclusiveOr(global::VL.OpenCV.SobelKSize Input_In, global::VL.OpenCV.SobelKSize Input_2_In, out global::VL.OpenCV.SobelKSize Output_Out) {
            var __return__1 = Input_In ^ Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseExclusiveOr(global::VL.OpenCV.BoardCornersAxes Input_In, global::VL.OpenCV.BoardCornersAxes Input_2_In, out global::VL.OpenCV.BoardCornersAxes Output_Out) {
            var __return__1 = Input_In ^ Input_2_In;
            Output_Out = __return__1;
        }
        
        public static void OperatorBitwiseExclusiveOr(global::VL.OpenCV.PedestrianDetectorType Input_In, global::VL.OpenCV.PedestrianDetectorType Input_2_In, out global::VL.OpenCV.PedestrianDetectorType Output_Out) {
            var __return__1 = Input_In ^ Input_2_In;
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// HoldLatestCopy default uses the generic route, like the plain value types in the struct.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.HoldLatestCopy Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.HoldLatestCopy>(out var __return__1);
            Output_Out = __return__1;
        }
        
        public static void CreateDefault(out global::VL.OpenCV.MatType Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.MatType>(out var __return__1);
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// Static twin of the struct's Mat default, using the identical generic call.
        /// </summary>
        public static void CreateDefault(out global::OpenCvSharp.Mat Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::OpenCvSharp.Mat>(out var __return__1);
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// CvImage default comes from the Utils CvImage operation rather than the generic route, so
        /// it is built by that operation.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.CvImage Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Utils.CvImage._Operations_.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// Classes whose names end in _C supply their own static CreateDefault. This lookup only
        /// forwards to it and returns what it produces, as for the serializers, FrameDelay_C, the
        /// calibration classes and the YOLO detector classes below.
        /// </summary>
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Utils.PooledQueue_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Utils.PooledQueue_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// CvImage serializer default from the class's own static CreateDefault.
        /// </summary>
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Utils.CvImageSerializer_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Utils.CvImageSerializer_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// Mat serializer default from the class's own static CreateDefault, mirroring the CvImage
        /// serializer above.
        /// </summary>
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Utils.MatSerializer_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Utils.MatSerializer_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// FrameDelay_C default from its own static CreateDefault in the Filter namespace.
        /// </summary>
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Filter.FrameDelay_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Filter.FrameDelay_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// SobelKSize default via the generic route. It is one of the four types that also have the
        /// five operators above.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.SobelKSize Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.SobelKSize>(out var __return__1);
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// VideoInputDevice default comes from the Source VideoInputDevice operation, not the
        /// generic route.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.VideoInputDevice Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Source.VideoInputDevice._Operations_.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// Renderer default via the generic route.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.Renderer Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.Renderer>(out var __return__1);
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// BoardCornersAxes default via the generic route. This type also has the five operators
        /// above.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.BoardCornersAxes Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.BoardCornersAxes>(out var __return__1);
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// Calibration intrinsics default from the class's own CreateDefault; extrinsics below
        /// follow the same pattern.
        /// </summary>
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Calibration.Intrinsics_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Calibration.Intrinsics_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Calibration.Extrinsics_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Calibration.Extrinsics_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// HierarchyIndex default via the generic route.
        /// </summary>
        public static void CreateDefault(out global::OpenCvSharp.HierarchyIndex Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::OpenCvSharp.HierarchyIndex>(out var __return__1);
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// HAARCascadeFile default via the generic route.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.HAARCascadeFile Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.HAARCascadeFile>(out var __return__1);
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// Static PedestrianDetectorType default, identical to the struct's member of the same
        /// type.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.PedestrianDetectorType Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.PedestrianDetectorType>(out var __return__1);
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// YOLO detector default from its own CreateDefault. YOLODescriptor_C and YOLO3Detector_C
        /// below do the same.
        /// </summary>
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Detection.YOLODetector_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Detection.YOLODetector_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Detection.YOLODescriptor_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Detection.YOLODescriptor_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// YOLO3Descriptor uses the generic route, unlike the YOLO3Detector_C class next to it,
        /// which has its own CreateDefault.
        /// </summary>
        public static void CreateDefault(out global::VL.OpenCV.YOLO3Descriptor Output_Out) {
            global::_CoreLibBasics_.Primitive._Operations_.CreateDefault_Generic<global::VL.OpenCV.YOLO3Descriptor>(out var __return__1);
            Output_Out = __return__1;
        }
        
        public static void CreateDefault(out global::_VL_OpenCV_.OpenCV.Detection.YOLO3Detector_C Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Detection.YOLO3Detector_C.CreateDefault();
            Output_Out = __return__1;
        }
        
        /// <summary>
        /// SimpleBlobDetector.Params default comes from the BlobDetector SimpleBlobDetectorParams
        /// operation rather than the generic route, so its field values are set by that operation.
        /// </summary>
        public static void CreateDefault(out global::OpenCvSharp.SimpleBlobDetector.Params Output_Out) {
            var __return__1 = global::_VL_OpenCV_.OpenCV.Detection.BlobDetector.SimpleBlobDetectorParams._Operations_.CreateDefault();
            Output_Out = __return__1;
        }
    }
}
