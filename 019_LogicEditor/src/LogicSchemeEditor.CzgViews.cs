using System.Windows.Forms;

namespace LogicEditor
{
    // The accuracy tool-strip items and the canvas of the editor, for the configurator's logic
    // views derived from it (031 LogicViewCP shows the accuracy choice while a CP scheme is shaped).
    public partial class LogicSchemeEditor
    {
        protected ToolStripLabel AccuracyLabel => tsLabelAccuracy;

        protected ToolStripComboBox AccuracyComboBox => tsCBAccuracy;

        protected LogicSchemeCanvas SchemeCanvas => panelCanvas;
    }
}
