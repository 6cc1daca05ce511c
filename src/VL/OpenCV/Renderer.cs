namespace VL.OpenCV
{
    /// <summary>The window that shows a CvImage (the Sink's Renderer node drives it). Its members are the Sink area's.</summary>
    public sealed partial class Renderer : System.Windows.Forms.Form
    {
    }
}
