// Stand-in for the host CoreLib's FlipFlop node: the host program that loads this library is not available here.
// Called members only.
namespace _CoreLibBasics_.Control
{
    /// <summary>FlipFlop: a state that Set turns on.</summary>
    public sealed class FlipFlop_CJjTkCTbntqL2s5d9CL0vC : System.IDisposable
    {
        bool state;

        public static FlipFlop_CJjTkCTbntqL2s5d9CL0vC Create(global::VL.Core.NodeContext Node_Context) => new FlipFlop_CJjTkCTbntqL2s5d9CL0vC();
        public static FlipFlop_CJjTkCTbntqL2s5d9CL0vC CreateDefault() => new FlipFlop_CJjTkCTbntqL2s5d9CL0vC();

        public FlipFlop_CJjTkCTbntqL2s5d9CL0vC Set() { state = true; return this; }
        public FlipFlop_CJjTkCTbntqL2s5d9CL0vC GetState(out bool State_Out) { State_Out = state; return this; }

        public void Dispose() { }
    }
}
