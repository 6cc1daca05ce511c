/*
 * Exposes VL.OpenCV.HoldLatestCopy as two VL nodes. Create builds an instance around an initial
 * CvImage. Update views that instance as VL.Lib.Reactive.HoldLatestCopy<CvImage, CvImage> and
 * forwards the notification stream, timeout and reset flag to its Update method. Create must run
 * first so that Update has an instance to work on. Update passes the same instance out again so
 * the node can be chained from one call to the next.
 */
#pragma warning disable 1591

namespace _VL_OpenCV_.OpenCV.Utils.HoldLatestCopy
{
    public static class _Operations_
    {
        // NODE: RNqKOI8CP5NL306VSwmf8p
        // REGION NODE: Create
        [global::VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [global::VL.Core.CompilerServices.CreateNewAttribute]
        [global::VL.Core.CompilerServices.NameAttribute("Create")]
        [global::VL.AppServices.CompilerServices.ElementAttribute(DocumentId = @"AwLbD6sm3YSNSEVWaY0WST", PersistentId = @"RNqKOI8CP5NL306VSwmf8p", Name = @"Create")]
        [global::VL.Core.CompilerServices.SmellAttribute((global::VL.Core.SymbolSmell)8)]
        public static void Create_H(global::VL.Core.NodeContext Node_Context,
        global::VL.OpenCV.CvImage Initial_Result_In,
        out global::VL.OpenCV.HoldLatestCopy Output_Out
        )
        {
            // The initial image goes to the constructor unchanged.
            global::VL.OpenCV.HoldLatestCopy _ = new global::VL.OpenCV.HoldLatestCopy(Initial_Result_In);
            Output_Out = _;
        }
        // ENDREGION

        // NODE: Fpn4KfQMcGeLJgFy3ENkEW
        // REGION NODE: Update
        [global::VL.Core.CompilerServices.ShowCategoryAttribute(true)]
        [global::VL.Core.CompilerServices.NameAttribute("Update")]
        [global::VL.AppServices.CompilerServices.ElementAttribute(DocumentId = @"AwLbD6sm3YSNSEVWaY0WST", PersistentId = @"Fpn4KfQMcGeLJgFy3ENkEW", Name = @"Update")]
        [global::VL.Core.CompilerServices.SmellAttribute((global::VL.Core.SymbolSmell)8)]
        public static void Update_H(global::VL.OpenCV.HoldLatestCopy Input_In,
        global::System.IObservable<global::VL.OpenCV.CvImage> Async_Notifications_In,
        int Timeout_In,
        bool Reset_In,
        out global::VL.OpenCV.HoldLatestCopy Output_Out,
        out global::VL.OpenCV.CvImage Result_Out,
        out int Swap_Count_Out,
        out int Drop_Count_Out
        )
        {
            global::VL.OpenCV.CvImage _;
            // Both counters start at zero, but the Update call below overwrites them through its
            // out parameters.
            int _swapCount = default(int);
            int _dropCount = default(int);
            // The cast selects the generic Update signature. It returns the current image and
            // reports the swap and drop counts through the two out arguments.
            _ = ((global::VL.Lib.Reactive.HoldLatestCopy<global::VL.OpenCV.CvImage, global::VL.OpenCV.CvImage>)(Input_In)).Update(Async_Notifications_In, Timeout_In, Reset_In, out _swapCount, out _dropCount);
            // The same object is passed on rather than a new one, so whatever it holds carries
            // over to the next Update call.
            Output_Out = Input_In;
            Result_Out = _;
            Swap_Count_Out = _swapCount;
            Drop_Count_Out = _dropCount;
        }
        // ENDREGION
    }
}

#pragma warning restore 1591
