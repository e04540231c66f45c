/*
 * Declares scheme modes with no explicit values, so each member is one more than the previous and
 * CalculationBlock is 13.
 */
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Views.LogicElementPropertiesViews;

namespace LogicEditor
{
    public enum SchemeMode
    {
        /// <summary>
        /// None is 0, the value an unset field of this type holds.
        /// </summary>
        None,
        Scheme,
        UserElement,
        ProtectElement,
        ROElement,
        ReceptionChainElement,
        MatrixInputsElement,
        CommonElement,
        DTCommonElement,
        RSTrigger,
        CounterCommonElement,
        SubSystem,
        OneVibrElement,
        CalculationBlock,
    }
}
