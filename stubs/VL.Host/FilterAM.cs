// Stand-in for the host's CoreLib operations that the filters A..M call (_CoreLibBasics_.Primitive.Float32,
// _VL_Collections_ Spread): the host program that loads this library is not available here. Called members only,
// each doing the real computation.
namespace _CoreLibBasics_.Primitive.Float32
{
    public static partial class _Operations_
    {
        public static void Pow(float Input_In, float Exponent_In, out float Output_Out) => Output_Out = (float)System.Math.Pow(Input_In, Exponent_In);

        /// <summary>The value as a byte, its fraction cut off.</summary>
        public static void ToByte(float Input_In, out byte Output_Out) => Output_Out = unchecked((byte)Input_In);
    }
}
