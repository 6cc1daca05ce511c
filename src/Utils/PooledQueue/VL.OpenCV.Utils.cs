/*
 * Helpers for a pool of OpenCvSharp Mat objects kept on a Stack. PopOrCreate takes a Mat from the
 * stack when it holds one; otherwise it makes a new empty Mat. DestroyAll disposes every element
 * of a sequence. Both helpers pass their collection input back out as the same object so it can be
 * threaded on, and PopOrCreate shrinks the stack by one only when it pops.
 */
#pragma warning disable 1591

namespace _VL_OpenCV_.OpenCV.Utils.PooledQueue
{
    public static class _Operations_
    {
        // NODE: EWT61t3VD00Ml8EqpnKrxm
        // REGION NODE: PopOrCreate
        /// <summary>Returns a new Mat on empty stack</summary>
        [global::VL.Core.CompilerServices.ShowCategoryAttribute(false)]
        [global::VL.AppServices.CompilerServices.ElementAttribute(DocumentId = @"AwLbD6sm3YSNSEVWaY0WST", PersistentId = @"EWT61t3VD00Ml8EqpnKrxm", Name = @"PopOrCreate")]
        [global::VL.Core.CompilerServices.SmellAttribute((global::VL.Core.SymbolSmell)20)]
        public static void PopOrCreate(global::System.Collections.Generic.Stack<global::OpenCvSharp.Mat> Input_In,
        out global::System.Collections.Generic.Stack<global::OpenCvSharp.Mat> Output_Out,
        out global::OpenCvSharp.Mat Mat_Out
        )
        {
            bool _;
            // The flag _ is true when the stack has no elements; both branches below depend on
            // this flag or its negation.
            global::_VL_Collections_.Collections.Sequence._Operations_.IsEmpty<global::OpenCvSharp.Mat>(Input_In, out _);
            bool _1;
            global::_CoreLibBasics_.Primitive.Boolean._Operations_.NOT(_, out _1);
            global::System.Collections.Generic.Stack<global::OpenCvSharp.Mat> _2;
            global::OpenCvSharp.Mat _3;
            if (_1) {
                // Pop runs only when the stack is non-empty, so it never meets an empty stack.
                global::OpenCvSharp.Mat _4 = Input_In.Pop();
                _2 = Input_In;
                _3 = _4;
            }
            else {
                _2 = Input_In;
                // This null never reaches the output, because the next branch replaces it with a
                // new Mat whenever the stack was empty.
                _3 = null;
            }
            global::OpenCvSharp.Mat _5;
            if (_) {
                // For example, with zero items on the stack _ is true, so a fresh Mat is returned
                // and the stack stays at zero items.
                _5 = new global::OpenCvSharp.Mat();
            }
            else {
                _5 = _3;
            }
            Output_Out = _2;
            Mat_Out = _5;
        }
        // ENDREGION

        // NODE: D1m6YmFcA4IO6vqJKFjqmb
        // REGION NODE: DestroyAll
        [global::VL.Core.CompilerServices.ShowCategoryAttribute(false)]
        [global::VL.AppServices.CompilerServices.ElementAttribute(DocumentId = @"AwLbD6sm3YSNSEVWaY0WST", PersistentId = @"D1m6YmFcA4IO6vqJKFjqmb", Name = @"DestroyAll")]
        [global::VL.Core.CompilerServices.SmellAttribute((global::VL.Core.SymbolSmell)20)]
        public static void DestroyAll<T>(T Input_In,
        out T Output_Out
        ) where T : global::System.Collections.Generic.IEnumerable<global::System.IDisposable>
        {
            int _ = default(int);
            // The using block disposes the enumerator, even if one of the element Dispose calls
            // throws.
            using (var _1 = Input_In.GetEnumerator())
            {
                while (_1.MoveNext())
                {
                    global::System.IDisposable _2;
                    // Elements are disposed in enumeration order and stay in the collection
                    // afterwards.
                    global::_CoreLibBasics_.Primitive.IDisposable._Operations_.Dispose(_1.Current, out _2);
                    _ = (_ + 1);
                }
            }
            // The output is the input collection itself, still holding its disposed elements.
            Output_Out = Input_In;
        }
        // ENDREGION
    }
}

#pragma warning restore 1591
