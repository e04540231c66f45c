/*
 * Maps an ElementType to its localized display name from the project resources, with several
 * related types sharing one name.
 */
using LogicEditor.Properties;

namespace LogicEditor.Graph.LogicElements
{
    public static class ElementTypeName
    {
        public static string GetName(ElementType elementType)
        {
            switch (elementType)
            {
                // MatrixInputs and FlexMatrixInputs fall through to the same flexible-matrix name.
                case ElementType.MatrixInputs:
                case ElementType.FlexMatrixInputs:
                    return Resources.ElementTypeFlexMatrixInputsName;
                case ElementType.FunctionalBlock:
                    return Resources.ElementTypeFunctionalBlockName;
                case ElementType.Common:
                    return Resources.ElementTypeCommonName;
                case ElementType.XorElement:
                    return Resources.ElementTypeXorElementName;
                case ElementType.ComplexLine:
                    return Resources.ElementTypeComplexLineName;
                // All three protection variants display the protection name.
                case ElementType.Protect:
                case ElementType.ProtectLogicBlock:
                case ElementType.ProtectLogicSim:
                    return Resources.ElementTypeProtectName;
                case ElementType.RO:
                    return Resources.ElementTypeROName;
                case ElementType.ReceptionChain:
                    return Resources.ElementTypeReceptionChainName;
                case ElementType.Repeater:
                    return Resources.ElementTypeRepeaterName;
                // Any type not listed, including values outside the enum, maps to the none name.
                default:
                    return Resources.ElementTypeNoneName;
            }
        }
    }
}
