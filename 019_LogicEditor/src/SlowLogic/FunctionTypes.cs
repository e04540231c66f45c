/*
 * Numbers the function kinds; implicit values count up from the explicit ones, leaving 23 unused.
 */
namespace LogicEditor.SlowLogic
{
    public enum FunctionTypes
    {
        /// <summary>
        /// None is -1, so CopyBool is 0 and FBSwitchControl is 22.
        /// </summary>
        None = -1,
        CopyBool,
        CopyDP,
        CopyFloat,
        Or,
        OrNot,
        And,
        AndNot,
        DtSr,
        DtRet,
        Split,
        Unite,
        PulseGen,
        Impulse,
        IntImpulse,
        RTrig,
        STrig,
        Xor,
        Counter,
        FalseConst,
        TrueConst,
        InputSwitch,
        FBSwitchState,
        FBSwitchControl,
        /// <summary>
        /// The explicit 24 skips 23; later members continue from it, so Add is 25 and
        /// NonvolatileRSTriggerByR is 46.
        /// </summary>
        AnalogConverter = 24,
        Add,
        Mutiply,
        Sub,
        Div,
        Abs,
        Equal,
        Great,
        Less,
        LoE,
        Max,
        Min,
        Avr,
        GoE,
        AConst,
        ActPow,
        InputSwitchAnalog,
        ProgrammLining,
        FrontTrig,
        RecessionTrig,
        BoolConverter,
        Round,
        NonvolatileRSTriggerByR
    }


}
