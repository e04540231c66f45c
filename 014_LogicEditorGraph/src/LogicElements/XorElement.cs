/*
 * Implements a two-input exclusive-or block, nicknamed "=1", whose Emulate sets the output to the
 * bitwise XOR of the two integer input signals. Four extra connectors, parented to the element,
 * are kept in a read-only TempConnectors collection separate from Inputs and Outputs.
 */
using System;
using System.Drawing;
using System.Linq;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// логический элемент "ИСКЛЮЧ. ИЛИ"
    /// </summary>
    [Serializable]
    public class XorElement : LogicalFunction
    {
        public System.Collections.ObjectModel.ReadOnlyCollection<BlockConnector> TempConnectors { get; private set; }

        /// <summary>
        /// конструктор
        /// </summary>
        public XorElement(Point location, Size boxsize)
            : base(location, boxsize)
        {
            Name = @"XOR";
            ElementNick = @"=1";
            AddInput("", ConnectLineMode.Direct);
            AddInput("", ConnectLineMode.Direct);
            AddOutput("", ConnectLineMode.Direct);
            // Each extra connector is created with an empty rectangle and -1 in both numeric
            // slots, then parented to this element. Every instance, copies included, builds its
            // own set.
            TempConnectors = Enumerable.Range(0, 4).Select(_ => new BlockConnector(null, Rectangle.Empty, -1, "", -1) { Parent = this }).ToList().AsReadOnly();
        }

        public XorElement()
            : this(Point.Empty, Size.Empty)
        {
        }

        /// <summary>
        /// Создание копии элемента функциональной схемы
        /// </summary>
        /// <returns></returns>
        public override LogicSchemeObject Copy()
        {
            // The new instance creates its own connectors and TempConnectors, and CopyPropertiesTo
            // then brings over the rest.
            var retElement = new XorElement(Point.Empty, Size.Empty);
            CopyPropertiesTo(retElement);
            return retElement;
        }

        /// <summary>
        /// Проверка равенства параметров ТУ с заданным
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            XorElement xorElement;
            if ((xorElement = element as XorElement) == null) return false;
            // Elements are compared by Name before the base comparison runs.
            if (Name != xorElement.Name) return false;
            return base.ParamsEqual(element);
        }

        /// <summary>
        /// emulation
        /// </summary>
        public override void Emulate()
        {
            // The XOR applies to the whole int: 1^1 = 0 and 1^0 = 1, but 2^1 = 3 if non-binary
            // values arrive. The result is stored in the output's InternalSignal.
            Outputs[0].InternalSignal = Inputs[0].InternalSignal ^ Inputs[1].InternalSignal;
        }
    }
}
