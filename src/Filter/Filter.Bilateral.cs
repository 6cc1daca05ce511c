/*
 * Runs OpenCV's bilateral filter as a node that refilters only when its inputs change. Update
 * builds a six-value input tuple and compares it with the one stored in a cache. On a change, it
 * restores or creates a FilterState whose inner filter node gets the apply flag, the input image
 * and a delegate that calls Cv2.BilateralFilter; the new output and state are then stored in the
 * cache. In an immutable context, a changed cache or filter node yields a copied node or state
 * rather than an in-place write. Dispose releases the cache, and through it the state's filter
 * node.
 */
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VL.AppServices;
using VL.AppServices.CompilerServices;
using VL.Core;
using VL.Core.CompilerServices;
using VL.OpenCV;
using BilateralCache = VL.AppServices.CompilerServices.Intrinsics.CacheManager<System.ValueTuple<bool, int, double, double, OpenCvSharp.BorderTypes, VL.OpenCV.CvImage>, System.ValueTuple<VL.OpenCV.CvImage>>;

namespace _VL_OpenCV_.OpenCV.Filter
{
    /// <summary>
    /// Bilateral filtering is a non-linear, edge-preserving, and noise-reducing smoothing filter for images.
    /// Wraps the C++ OpenCV function Bilateral Filter.
    /// <para>‚Ä¢ <see href="https://docs.opencv.org/master/d4/d86/group__imgproc__filter.html#ga9d7064d478c95d60003cf839430737ed"/></para>
    /// </summary>
    [Serializable]
    [Name("Bilateral")]
    public sealed class Bilateral_HuBiXg7btxeO6il7HmJoxY : PatchedObject<Bilateral_HuBiXg7btxeO6il7HmJoxY>, IDisposable
    {
        /// <summary>
        /// Set while CreateDefault builds an instance on this thread, so a nested CreateDefault
        /// call on the same thread is reported as recursive instead of building again.
        /// </summary>
        [ThreadStatic]
        public static Bilateral_HuBiXg7btxeO6il7HmJoxY __instanceBeingConstructed__;

        /// <summary>
        /// Null until the first Update; afterwards it holds the last input tuple, the FilterState
        /// and the one-element output tuple.
        /// </summary>
        public BilateralCache __cache_B4uvHrQg2nYPDKtcaYrEXs;

        [CreateNew]
        [ShowCategory(true)]
        public static Bilateral_HuBiXg7btxeO6il7HmJoxY Create(NodeContext Node_Context)
        {
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "HuLsGb2npkrG8fv6FlDnhA");
            var node = new Bilateral_HuBiXg7btxeO6il7HmJoxY(Node_Context, PatchedObject.NewIdentity());
            return node.__Create__(Node_Context);
        }

        [CreateDefault]
        [ShowCategory(true)]
        public static Bilateral_HuBiXg7btxeO6il7HmJoxY CreateDefault()
        {
            // A non-null value here means this call is nested inside another CreateDefault on the
            // same thread.
            if (__instanceBeingConstructed__ != null)
                return CompilationHelper.ReportRecursive<Bilateral_HuBiXg7btxeO6il7HmJoxY>(__instanceBeingConstructed__);
            try
            {
                __instanceBeingConstructed__ = new Bilateral_HuBiXg7btxeO6il7HmJoxY(
                    NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "HuLsGb2npkrG8fv6FlDnhA"),
                    PatchedObject.NewIdentity());
                return __instanceBeingConstructed__.__CreateDefault__();
            }
            finally
            {
                // Cleared in finally so an exception during construction does not leave later
                // calls on this thread reported as recursive.
                __instanceBeingConstructed__ = null;
            }
        }

        [ShowCategory(true)]
        public Bilateral_HuBiXg7btxeO6il7HmJoxY Update(CvImage Input_In, 
            int D_In, 
            double Sigma_Color_In, 
            double Sigma_Space_In, 
            BorderTypes Border_Type_In, 
            [SerializedDefaultValue("True", false)] bool Apply_In, 
            out CvImage Output_Out)
        {
            var context = __GetContext__();
            // A fresh cache starts with a default CvImage as its output, so Output_Out has an
            // image even before any filtering has run.
            var cache = __cache_B4uvHrQg2nYPDKtcaYrEXs
                ?? new BilateralCache(ValueTuple.Create(_VL_OpenCV_.OpenCV.Utils.CvImage._Operations_.CreateDefault()));
            // The image is part of the tuple, so supplying a different input image counts as a
            // change, just like editing D or either sigma.
            var inputs = new ValueTuple<bool, int, double, double, BorderTypes, CvImage>(
                Apply_In, D_In, Sigma_Color_In, Sigma_Space_In, Border_Type_In, Input_In);
            var outputs = cache.Outputs;

            if (cache.InputsChanged(inputs))
            {
                // Restore yields null when no state has been stored yet, which makes the first
                // changed call create the state and its inner filter node.
                var state = CompilationHelper.Restore<FilterState>(cache.State, context);
                if (state == null)
                {
                    state = new FilterState();
                    state.FilterNode = Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh.Create(
                        context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "J8n7Uruk7DLBEb86NWqvea"));
                }

                // The host is captured here because the delegate may run where no host is current;
                // MakeCurrentIfNone re-establishes it only in that case.
                var appHost = AppHost.Current;
                var filter = state.FilterNode.Update(
                    Apply_In, 
                    (src, dst) =>
                    {
                        using (appHost.MakeCurrentIfNone())
                        {
                            // D_In, the sigmas and Border_Type_In are captured from this Update
                            // call, so the delegate always filters with the current parameters.
                            Cv2.BilateralFilter(
                                src, 
                                dst, 
                                D_In, 
                                Sigma_Color_In, 
                                Sigma_Space_In, 
                                Border_Type_In);
                        }
                    },
                    Input_In, 
                    out CvImage output);

                if (context.IsImmutable)
                {
                    // A new state is made only when the filter node's Update returned a different
                    // instance, so the state held by the previous cache stays unchanged.
                    if (!EqualityComparer<Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh>.Default.Equals(filter, state.FilterNode))
                    {
                        state = new FilterState(state);
                        state.FilterNode = filter;
                    }
                }
                else
                {
                    state.FilterNode = filter;
                }

                outputs = ValueTuple.Create(output);
                // The returned cache replaces the local one so that the new inputs, state and
                // output are what get stored below.
                cache = cache.Update(inputs, context.IsImmutable, false, state, outputs);
            }
            else
            {
                // Unchanged inputs keep the previous output, and the cache returned here is
                // discarded.
                cache.Update(inputs, context.IsImmutable, false);
            }

            Output_Out = outputs.Item1;

            var result = this;
            if (context.IsImmutable)
            {
                // When nothing changed, the same instance is returned rather than a copy.
                if (!EqualityComparer<BilateralCache>.Default.Equals(cache, __cache_B4uvHrQg2nYPDKtcaYrEXs))
                {
                    result = new Bilateral_HuBiXg7btxeO6il7HmJoxY(this);
                    result.__cache_B4uvHrQg2nYPDKtcaYrEXs = cache;
                }
            }
            else
            {
                __cache_B4uvHrQg2nYPDKtcaYrEXs = cache;
            }
            return result;
        }

        public Bilateral_HuBiXg7btxeO6il7HmJoxY __Create__(NodeContext Node_Context)
        {
            // Throws InsufficientExecutionStackException when the stack is nearly exhausted,
            // before deeply nested node creation can overflow it.
            RuntimeHelpers.EnsureSufficientExecutionStack();
            __cache_B4uvHrQg2nYPDKtcaYrEXs = null;
            return this;
        }

        public Bilateral_HuBiXg7btxeO6il7HmJoxY __CreateDefault__()
        {
            __cache_B4uvHrQg2nYPDKtcaYrEXs = null;
            return this;
        }

        public void Dispose()
        {
            // Disposing the cache also reaches the FilterState and its inner filter node.
            CompilationHelper.ShieldedDisposeForManagedFields(__cache_B4uvHrQg2nYPDKtcaYrEXs);
        }

        void IDisposable.Dispose()
        {
            // Makes the captured app host current during disposal when no host is current on this
            // thread.
            using (__GetAppHost__().MakeCurrentIfNone())
            {
                Dispose();
            }
        }

        public Bilateral_HuBiXg7btxeO6il7HmJoxY()
        {
        }

        public Bilateral_HuBiXg7btxeO6il7HmJoxY(NodeContext context, uint identity) : base(context, identity)
        {
        }

        public Bilateral_HuBiXg7btxeO6il7HmJoxY(Bilateral_HuBiXg7btxeO6il7HmJoxY other) : base((PatchedObject)other)
        {
            // The copy shares the same cache reference, so both instances see the same state until
            // one is given a new cache.
            __cache_B4uvHrQg2nYPDKtcaYrEXs = other.__cache_B4uvHrQg2nYPDKtcaYrEXs;
        }

        protected override IVLObject __With__(IReadOnlyDictionary<string, object> values)
        {
            // Takes the cache from the dictionary entry under the field's name, or keeps the
            // existing cache when that key is absent.
            return __WITH__(CompilationHelper.GetValueOrExisting<BilateralCache>(values, "__cache_B4uvHrQg2nYPDKtcaYrEXs", ref __cache_B4uvHrQg2nYPDKtcaYrEXs));
        }

        internal Bilateral_HuBiXg7btxeO6il7HmJoxY __WITH__(BilateralCache cache)
        {
            var result = this;
            // Same copy-on-change rule as at the end of Update.
            if (__GetContext__().IsImmutable)
            {
                if (!EqualityComparer<BilateralCache>.Default.Equals(cache, __cache_B4uvHrQg2nYPDKtcaYrEXs))
                {
                    result = new Bilateral_HuBiXg7btxeO6il7HmJoxY(this);
                    result.__cache_B4uvHrQg2nYPDKtcaYrEXs = cache;
                }
            }
            else
            {
                __cache_B4uvHrQg2nYPDKtcaYrEXs = cache;
            }
            return result;
        }

        protected override object __ReadProperty__(string key)
        {
            // The cache is the only readable property; any other key gives null.
            if (key == "__cache_B4uvHrQg2nYPDKtcaYrEXs")
                return __cache_B4uvHrQg2nYPDKtcaYrEXs;
            return null;
        }

        [Serializable]
        private sealed class FilterState : IDisposable
        {
            public Filter__1MG1_JJXmsHNHwwoN7MWTF43BAh FilterNode;

            public FilterState()
            {
            }

            public FilterState(FilterState other)
            {
                // The copy shares the inner filter node instance; Update then replaces it on the
                // copy.
                FilterNode = other.FilterNode;
            }

            void IDisposable.Dispose()
            {
                // Releases the inner filter node when the cache disposes this state.
                CompilationHelper.ShieldedDisposeForManagedFields(FilterNode);
            }
        }
    }
}
