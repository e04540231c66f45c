/*
 * Input switch variant that routes the floating-point Signal of A or B instead of the integer
 * InternalSignal. It still chooses by the selector's integer value, and inherits drawing and
 * connector layout unchanged.
 */
using System;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public class InputSwitchElementAnalog : InputSwitchElement
    {
        public InputSwitchElementAnalog()
            : base()
        {
            ElementNick = string.Empty;
            Name = @"VSX_anln";
            CommonElementType = CommonElementType.InputSwitchAnalog;
        }

        /// <summary>
        /// emulate
        /// </summary>
        public override void Emulate()
        {
            // e.g. A=2.5, B=7.0 and D=0 gives C=2.5, while any nonzero D gives 7.0.
            float in1Signal = Inputs[0].Signal;
            float in2Signal = Inputs[1].Signal;
            int d = Inputs[2].InternalSignal;

            float Cval = (d == 0)
                ? in1Signal
                : in2Signal;

            Outputs[0].SetSignalAndPropagate(Cval);
        }

        /// <summary>
        /// Copy
        /// </summary>
        public override LogicSchemeObject Copy()
        {
            // Constructs the analog type itself, because the inherited Copy would produce a plain
            // InputSwitchElement.
            var retElement = new InputSwitchElementAnalog();
            CopyPropertiesTo(retElement);

            retElement.CommonElementType = CommonElementType;
            retElement.Border = (PrimRectangle)retElement.Primitives[0];

            return retElement;
        }

        public override bool ParamsEqual(LogicalElement element)
        {
            // Rejects a plain InputSwitchElement here, then defers to
            // InputSwitchElement.ParamsEqual, whose own type test this instance always passes.
            if (!(element is InputSwitchElementAnalog)) return false;
            return base.ParamsEqual(element);
        }
    }
}
