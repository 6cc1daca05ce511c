using System;
using System.Text.RegularExpressions;
using OpenCvSharp;
using Stride.Core.Mathematics;
using VL.Core;
using VL.Core.CompilerServices;

namespace _VL_OpenCV_.OpenCV.Detection.YOLODetector
{
    /// <summary>
    /// GetClass: for one row of a YOLO output (centre x, centre y, width, height, objectness, then one score per class),
    /// the index of the class with the highest score and that score.
    /// </summary>
    [Serializable]
    [VL.AppServices.CompilerServices.Element(DocumentId = "AwLbD6sm3YSNSEVWaY0WST", PersistentId = "L3JKtY1igJVPkiTHcJiMsR", Name = "GetClass")]
    [Name("GetClass")]
    public sealed class GetClass_L3JKtY1igJVPkiTHcJiMsR : PatchedObject<GetClass_L3JKtY1igJVPkiTHcJiMsR>, IDisposable
    {
        /// <summary>The column of the first class score.</summary>
        public static int FirstClassColumn = 5;

        public static GetClass_L3JKtY1igJVPkiTHcJiMsR Create(NodeContext Node_Context)
            => new GetClass_L3JKtY1igJVPkiTHcJiMsR(Node_Context.WithDefinitionId("AwLbD6sm3YSNSEVWaY0WST", "L3JKtY1igJVPkiTHcJiMsR"), NewIdentity());

        public static GetClass_L3JKtY1igJVPkiTHcJiMsR CreateDefault() => Create(NodeContext.CurrentRoot);

        public GetClass_L3JKtY1igJVPkiTHcJiMsR(NodeContext context, uint identity) : base(context, identity) { }

        public GetClass_L3JKtY1igJVPkiTHcJiMsR Update(Mat Input_In, int Row_In, out int Class_Out, out float Score_Out)
        {
            Class_Out = 0;
            Score_Out = 0f;
            for (int column = FirstClassColumn; column < Input_In.Cols; column++)
            {
                var score = Input_In.At<float>(Row_In, column);
                if (column == FirstClassColumn || score > Score_Out)
                {
                    Class_Out = column - FirstClassColumn;
                    Score_Out = score;
                }
            }
            return this;
        }

        public void Dispose() { }
    }

    public static class _Operations_
    {
        /// <summary>The box of one output row (centre and size relative to the image) in image coordinates: top left corner and size.</summary>
        public static void GetRect(Mat Input_In, int Row_In, Vector2 Image_Size_In, out RectangleF Rectangle_Out)
        {
            var width = Input_In.At<float>(Row_In, 2) * Image_Size_In.X;
            var height = Input_In.At<float>(Row_In, 3) * Image_Size_In.Y;
            var x = Input_In.At<float>(Row_In, 0) * Image_Size_In.X - width / 2;
            var y = Input_In.At<float>(Row_In, 1) * Image_Size_In.Y - height / 2;
            Rectangle_Out = new RectangleF(x, y, width, height);
        }

        /// <summary>The network's input size: the width and height entries of the Darknet config text (0 where missing).</summary>
        public static void GetSize(string Config_In, out Size Size_Out)
        {
            int Entry(string key)
            {
                var match = Regex.Match(Config_In ?? "", @"^\s*" + key + @"\s*=\s*(\d+)", RegexOptions.Multiline);
                return match.Success ? int.Parse(match.Groups[1].Value) : 0;
            }
            Size_Out = new Size(Entry("width"), Entry("height"));
        }
    }
}
