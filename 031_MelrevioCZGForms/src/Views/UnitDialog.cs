/*
 * Shows the configuration's units in a list box and returns the selected item through CurrentUnit;
 * the OK button, Enter or a double-click on an item closes the modal dialog with OK, and Cancel or
 * Escape closes it with Cancel.
 */
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Chooses a measuring unit from the units of the LZG configuration; CurrentUnit is the
    /// chosen one after OK.
    /// </summary>
    public class UnitDialog : Form
    {
        private readonly ListBox _units = new ListBox { Dock = DockStyle.Fill };

        public UnitDialog(LZGConfig lzgConfig)
        {
            Text = "Units";
            StartPosition = FormStartPosition.CenterParent;
            Width = 300;
            Height = 400;
            // A null configuration or unit list leaves the list empty, so OK then gives no unit.
            if (lzgConfig?.UnitList != null)
                _units.Items.AddRange(lzgConfig.UnitList.Cast<object>().ToArray());
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            // A double-click with nothing selected is ignored.
            _units.DoubleClick += (s, e) => { if (_units.SelectedItem != null) DialogResult = DialogResult.OK; };
            // The list is added before the bottom-docked panel so the panel is docked first and
            // the list fills only the space above it.
            Controls.Add(_units);
            Controls.Add(buttons);
        }

        /// <summary>
        /// The chosen unit (null when none is chosen).
        /// </summary>
        public LZGUnit CurrentUnit
        {
            get { return _units.SelectedItem as LZGUnit; }
            set { _units.SelectedItem = value; }
        }
    }
}
