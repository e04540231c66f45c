using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using LogicEditor.Views.LogicElementPropertiesViews;
using Melrevio.CZGLib.CZG2.Logic;

namespace LogicEditor
{
    // The element properties command: the properties window of the current element (read-only
    // when the editor is), the editor's texts put into the window's language, and the matrix
    // output jumpers made after a matrix is edited.
    public partial class LogicSchemeEditor
    {
        /// <summary>
        /// Настройка открываемого окна свойств элемента: только чтение по состоянию редактора.
        /// </summary>
        private void InitializeLogicEditor(Form propertiesForm)
        {
            propertiesForm.StartPosition = FormStartPosition.CenterParent;
            var readOnly = propertiesForm.GetType().GetProperty("ReadOnly");
            if (readOnly != null && readOnly.CanWrite && readOnly.PropertyType == typeof(bool))
                readOnly.SetValue(propertiesForm, SchemeEditorState == LogicSchemeEditorState.ReadOnly || SchemeEditorState == LogicSchemeEditorState.ReadOnlyHardware
                    || SchemeEditorState == LogicSchemeEditorState.ReadOnlySoftware || SchemeEditorState == LogicSchemeEditorState.EmulationReadOnly);
        }

        /// <summary>
        /// Выходы матрицы: цепочка выходной матрицы реле схемы.
        /// </summary>
        private ReceptionChain GetMatrixOutputParameters()
        {
            return Elements.OfType<ReceptionChain>().FirstOrDefault(chain => chain.ReceptionChainElement == ReceptionChainElementType.MatrixOutput);
        }

        /// <summary>
        /// Входы матрицы схемы.
        /// </summary>
        private MatrixInputs GetMatrixInputParameters()
        {
            return Elements.OfType<MatrixInputs>().FirstOrDefault();
        }

        /// <summary>
        /// Перемычки: каждый помеченный вход матрицы, которого нет среди выходов, выводится на выход с той же меткой.
        /// </summary>
        private void CreateMatrixOutputsInJumpers(ReceptionChain outputs, MatrixInputs inputs)
        {
            if (outputs == null || inputs == null)
                return;
            foreach (var input in inputs.Inputs.Where(i => !string.IsNullOrEmpty(i.Label)).ToList())
            {
                if (outputs.Outputs.All(o => o.Label != input.Label))
                    outputs.AddOutput(input.Label);
            }
            UpdateSchemeView();
        }
    }

    internal static class LogicSchemeElementPropertiesExtension
    {
        /// <summary>
        /// Открывает окно свойств элемента схемы (то же окно, что и для элемента библиотеки).
        /// </summary>
        public static DialogResult ShowPropertiesForm(this LogicSchemeElement element, CzgLogicElementsList2 logicElements,
            Action<Form> initializeForm, bool logicSim, bool isFreeVersion)
        {
            var editor = element.LgcSchemeEditor as LogicSchemeEditor;
            Form form;
            if (element is ROElement) form = new ROPropertiesForm { RO = (ROElement)element };
            else if (element is ProtectElement) form = new ProtectPropertiesForm { Protect = (ProtectElement)element };
            else if (element is ReceptionChain) form = new ReceptionChainsPropertiesForm { ReceptionChain = (ReceptionChain)element };
            else if (element is MatrixInputs) form = new MatrixInputsPropertiesForm { MatrixInputs = (MatrixInputs)element };
            else if (element is CounterElement) form = new CounterElementPropertiesForm { CounterElement = (CounterElement)element };
            else if (element is DTElement) form = new DTElementPropertiesForm { DTElement = (DTElement)element };
            else if (element is RSTriggerElement)
                using (var rst = new RSTElementPropertiesForm())
                {
                    initializeForm?.Invoke(rst);
                    return rst.Execute(editor, (RSTriggerElement)element) ? DialogResult.OK : DialogResult.Cancel;
                }
            else if (element is CommonElement) form = new CommonElementPropertiesForm { CommonElement = (CommonElement)element, LogicScheme = editor };
            else if (element is LogicalFunction)
                using (var function = new ElementPropertiesForm())
                {
                    initializeForm?.Invoke(function);
                    return function.Execute(editor, (LogicalFunction)element) ? DialogResult.OK : DialogResult.Cancel;
                }
            else return DialogResult.None;

            using (form)
            {
                initializeForm?.Invoke(form);
                return form.ShowDialog();
            }
        }
    }

    internal static class ControlsHelper
    {
        /// <summary>
        /// Применяет действие к элементу управления и ко всем вложенным в него.
        /// </summary>
        public static void ApplyToControlAndNested(Control control, Action<Control> action)
        {
            action(control);
            foreach (Control nested in control.Controls)
                ApplyToControlAndNested(nested, action);
        }
    }

    internal static class Localize
    {
        /// <summary>
        /// Текст редактора схемы на языке <paramref name="culture"/>: ищет строку ресурсов с этим текстом; иной текст не меняется.
        /// </summary>
        public static string LogicSchemeEditor_String(string text, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            var set = Resources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            if (set == null)
                return text;
            foreach (System.Collections.DictionaryEntry entry in set)
                if (entry.Value as string == text)
                    return Resources.ResourceManager.GetString((string)entry.Key, culture) ?? text;
            return text;
        }
    }
}
