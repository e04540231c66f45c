/*
 * Keeps a private copy of logic scheme elements for copy and paste. Copy replaces the buffer with
 * a linked copy of the given elements, made with the last flag false, and ORs the logic type into
 * the Belonging of every copied element and, recursively, of every element inside user subschemes.
 * Paste does not hand out the buffer itself but calls GetLinkedElementsCopy again on its contents
 * with the flag true, and can blank the labels of the pasted logical elements' connectors.
 */
namespace LogicEditor.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using LogicEditor.Graph;
    using LogicEditor.Graph.LogicElements;

    internal class LogicSchemeClipboard
    {
        private readonly List<LogicSchemeObject> _copyBuffer = new List<LogicSchemeObject>();

        public bool ContainsElements
        {
            get { return _copyBuffer.Any(); }
        }

        public void Copy(IEnumerable<LogicSchemeElement> elements, Func<int> lineIDGenerator, LogicType logicType)
        {
            // Clearing first means each Copy replaces, rather than extends, what was buffered.
            _copyBuffer.Clear();

            var copy = LogicScheme.GetLinkedElementsCopy(elements, lineIDGenerator, false);
            copy.ForEach(x => AppendBelonging(x, logicType));

            _copyBuffer.AddRange(copy);
        }

        public IList<LogicSchemeElement> Paste(Func<int> lineIDGenerator, bool clearLabels)
        {
            var pasteBuffer = LogicScheme.GetLinkedElementsCopy(_copyBuffer.Cast<LogicSchemeElement>(), lineIDGenerator, true);
            foreach (var el in pasteBuffer)
            {
                if (el is LogicalElement && clearLabels)
                {
                    foreach (var connector in ((LogicalElement) el).Inputs.Concat(((LogicalElement) el).Outputs))
                    {
                        // Only the label changes, to an empty string; bit number, name and number
                        // are passed back as they were.
                        connector.UpdateProperties(string.Empty, connector.BitNumber, connector.InOutName, connector.InOutNumber, null, true);
                    }
                }
            }
            return pasteBuffer;
        }

        /// <summary>
        /// Рекурсивный обход дерева и копирование признака принадлежности Editor/Carpet/Both
        /// всем элементам групп при копировании в буфер обмена
        /// </summary>
        public static void AppendBelonging(LogicSchemeElement element, LogicType belonging)
        {
            // Bitwise OR adds the flag while keeping any belonging the element already had.
            element.Belonging |= belonging;
            if (element is UserLogicalElement)
                ((UserLogicalElement)element).Subscheme.Elements.OfType<LogicSchemeElement>().ToList().ForEach(x => AppendBelonging(x, belonging));
        }
    }
}
