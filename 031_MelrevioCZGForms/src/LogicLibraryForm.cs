using System.Windows.Forms;
using LogicEditor;
using LogicEditor.Graph.LogicElements;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Окно библиотеки логических элементов конфигуратора: панель LogicLibraryControl редактора логики,
    /// из которой элементы переносятся в логическую схему активного документа.
    /// </summary>
    public class LogicLibraryForm : DockContent
    {
        public LogicLibraryForm()
        {
            LogicLibraryControl = new LogicLibraryControl { Dock = DockStyle.Fill };
            Controls.Add(LogicLibraryControl);
            TabText = Text = Properties.Resources.LogicLibraryForm_LogicLibraryForm_Библиотека_логики;
            HideOnClose = true;
        }

        public LogicLibraryControl LogicLibraryControl { get; }

        /// <summary>
        /// Показ элементов, применимых в схеме данного типа.
        /// </summary>
        public void SetUsageInScheme(LogicType logicType)
        {
            LogicLibraryControl.SetUsageInScheme(logicType);
        }
    }
}
