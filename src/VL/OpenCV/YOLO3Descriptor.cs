using System;
using Stride.Core.Mathematics;

namespace VL.OpenCV
{
    /// <summary>One object found by the YOLO3Detector: its box in image coordinates, the network's confidence, the class and its label.</summary>
    [Serializable]
    public sealed class YOLO3Descriptor
    {
        public YOLO3Descriptor(RectangleF rectangle, float confidence, int detectedClass, string classLabel, float classProbability)
        {
            Rectangle = rectangle;
            Confidence = confidence;
            DetectedClass = detectedClass;
            ClassLabel = classLabel;
            ClassProbability = classProbability;
        }

        public RectangleF Rectangle { get; }
        public float Confidence { get; }
        public int DetectedClass { get; }
        public string ClassLabel { get; }
        public float ClassProbability { get; }
    }
}
