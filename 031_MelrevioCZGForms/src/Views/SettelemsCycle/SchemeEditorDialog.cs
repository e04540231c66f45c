using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGForms.Views.SettelemsCycle
{
    /// <summary>
    /// Edits the calculation scheme of a calculated settlement-cycle signal in a modal window
    /// hosting the calculation block editor (one output of the signal's type). Returns the
    /// edited elements; result is OK only when the user accepts.
    /// </summary>
    public static class SchemeEditorDialog
    {
        public static List<LogicSchemeElement> Show(IWin32Window owner, out DialogResult result,
            List<LogicSchemeElement> elements, CzgConfig2 config, string name, SchemeSignalType outType)
        {
            var editor = CalculationBlockEditor.CreateCalcBlockEditor(elements, config, name, outType);
            editor.TopLevel = false;
            editor.FormBorderStyle = FormBorderStyle.None;
            editor.Dock = DockStyle.Fill;
            using (var dialog = new Form { Text = name, StartPosition = FormStartPosition.CenterParent, Width = 1000, Height = 700 })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                dialog.Controls.Add(editor);
                dialog.Controls.Add(buttons);
                // Closing other than by OK with unsaved changes asks first.
                dialog.FormClosing += (s, e) =>
                {
                    if (dialog.DialogResult != DialogResult.OK && editor.SchemeChanged &&
                        MessageBox.Show(dialog, Resources.SchemeEditorDialog_CloseWithoutSaving, name,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        e.Cancel = true;
                };
                editor.Show();
                result = dialog.ShowDialog(owner);
                return editor.LogicScheme.Elements.ToList();
            }
        }
    }
}
