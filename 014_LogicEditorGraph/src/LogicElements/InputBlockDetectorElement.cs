/*
 * Defines the input-detector reception-chain element, named from the same resource string that
 * DefaultName returns. Copy builds a blank instance and copies the base properties, the element
 * kind and Word. It re-parses the chain structure from its string only when that string is
 * non-empty.
 */
using Melrevio.CZGLib.CZG;
using System.Drawing;
using LogicEditor.Properties;

namespace LogicEditor.Graph.LogicElements
{
    public class InputBlockDetectorElement : ReceptionChain
    {
        public static string DefaultName => Resources.InputDetectorElement;

        public InputBlockDetectorElement(Point location, Size boxsize) : base(location, boxsize, true)
        {
            ElementType = ElementType.InputDetector;
            ReceptionChainElement = ReceptionChainElementType.InputDetectorState;
            Name = Resources.InputDetectorElement;
        }

        public override LogicSchemeObject Copy()
        {
            var ibd = new InputBlockDetectorElement(Point.Empty, Size.Empty);
            CopyPropertiesTo(ibd);
            ibd.ReceptionChainElement = ReceptionChainElement;
            ibd.Word = Word;
            ibd.RecChainStructString = RecChainStructString;
            if (!string.IsNullOrEmpty(RecChainStructString))
                ibd.RecChainStruct = ParseRecChainStruct(RecChainStructString);
            return ibd;
        }
    }
}
