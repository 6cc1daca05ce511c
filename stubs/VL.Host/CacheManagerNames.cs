// Stand-in for the host's cache region (VL.AppServices.CompilerServices.Intrinsics.CacheManager), as some generated
// files call it: with the argument names makeImmutable, clearOutput and signalAsDirtyObjectsDisposer. The host program
// is not available here; these forward to the CacheManager in AppServices.cs (extensions, found where the callers import
// VL.AppServices.CompilerServices).
namespace VL.AppServices.CompilerServices
{
    public static class CacheManagerExtensions
    {
        /// <summary>Stores the inputs, the region's state and its outputs of a run.</summary>
        public static Intrinsics.CacheManager<TInputs, TOutputs> Update<TInputs, TOutputs>(this Intrinsics.CacheManager<TInputs, TOutputs> cache, TInputs inputs, bool makeImmutable, bool clearOutput, object signalAsDirtyObjectsDisposer, TOutputs outputs)
            => cache.Update(inputs, makeImmutable, clearOutput, signalAsDirtyObjectsDisposer, outputs);

        /// <summary>No run: the stored inputs already equal these.</summary>
        public static Intrinsics.CacheManager<TInputs, TOutputs> Update<TInputs, TOutputs>(this Intrinsics.CacheManager<TInputs, TOutputs> cache, TInputs inputs, bool makeImmutable, bool clearOutput)
            => cache.Update(inputs, makeImmutable, clearOutput);
    }
}
