using System;
using System.Linq;
using OpenCvSharp;
using OpenCvSharp.Dnn;
using Stride.Core.Mathematics;
using VL.Core;
using VL.Core.CompilerServices;
using VL.Lib.Collections;
using VL.Lib.IO;
using VL.OpenCV;

namespace _VL_OpenCV_.OpenCV.Detection
{
    /// <summary>
    /// The YOLO network of the YOLO3Detector: the YOLODetector's network (Darknet config, weights and labels), whose
    /// detections RetrieveData hands out one descriptor each, after non-maximum suppression where asked.
    /// </summary>
    [Serializable]
    [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "LEvMwvZ3eLfB8PLCDtqmcp", Name = "YOLO3Detector")]
    [Name("YOLO3Detector")]
    public sealed class YOLO3Detector_C : PatchedObject<YOLO3Detector_C>, IDisposable
    {
        public YOLODetector_C Detector;

        public static YOLO3Detector_C Create(NodeContext Node_Context, Path Cfg_File_In, Path Darknet_Model_In, Path Labels_In)
        {
            Node_Context = Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "LEvMwvZ3eLfB8PLCDtqmcp").WithIsImmutable(false);
            return new YOLO3Detector_C(Node_Context, NewIdentity())
            {
                Detector = YOLODetector_C.Create(Node_Context.CreateSubContext("AwLbD6sm3YSNSEVWaY0WST", "LspIAMqxCtgC1m9pd9tT5K"), Cfg_File_In, Darknet_Model_In, Labels_In)
            };
        }

        /// <summary>No network: Detect and RetrieveData give no detections.</summary>
        public static YOLO3Detector_C CreateDefault()
            => new YOLO3Detector_C(NodeContext.CurrentRoot.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "LEvMwvZ3eLfB8PLCDtqmcp"), NewIdentity()) { Detector = YOLODetector_C.CreateDefault() };

        public YOLO3Detector_C(NodeContext context, uint identity) : base(context, identity) { }

        public YOLO3Detector_C Detect(CvImage Image_In, bool Swap_Red_and_Blue_In)
        {
            Detector = Detector.Detect(Image_In, Swap_Red_and_Blue_In);
            return this;
        }

        /// <summary>
        /// The detections of the last Detect whose objectness and class score pass the threshold. With Nms, of boxes
        /// that overlap by more than the NMS threshold (intersection over union) only the most confident stays.
        /// </summary>
        public YOLO3Detector_C RetrieveData(float Threshold_In, float Nms_Threshold_In, bool Nms_In, out Spread<YOLO3Descriptor> Output_Out)
        {
            Detector = Detector.RetrieveData(Threshold_In, out var perOutput);
            var all = perOutput.SelectMany(d =>
            {
                d.Split(out var rectangles, out var confidences, out var classes, out var labels, out var probabilities);
                return Enumerable.Range(0, rectangles.Count).Select(i => new YOLO3Descriptor(rectangles[i], confidences[i], classes[i], labels[i], probabilities[i]));
            }).ToArray();
            if (Nms_In && all.Length > 0)
            {
                var boxes = all.Select(d => new Rect2d(d.Rectangle.X, d.Rectangle.Y, d.Rectangle.Width, d.Rectangle.Height)).ToArray();
                CvDnn.NMSBoxes(boxes, all.Select(d => d.Confidence).ToArray(), Threshold_In, Nms_Threshold_In, out int[] kept);
                all = kept.Select(i => all[i]).ToArray();
            }
            Output_Out = Spread.Create(all);
            return this;
        }

        public void Dispose() => Detector?.Dispose();
    }
}
