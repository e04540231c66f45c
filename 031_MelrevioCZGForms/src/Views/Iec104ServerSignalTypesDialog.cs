using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Filter of the IEC 104 server signal grid: ticks which of a group's signal types are shown.
    /// SelectedTypes holds the ticked types after OK.
    /// </summary>
    public class Iec104ServerSignalTypesDialog : Form
    {
        private readonly CheckedListBox _types = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly Type[] _allTypes;

        public Iec104ServerSignalTypesDialog(Type[] allTypes, Type[] selectedTypes)
        {
            _allTypes = allTypes ?? new Type[0];
            Text = "Signal types";
            StartPosition = FormStartPosition.CenterParent;
            Width = 340;
            Height = 360;
            foreach (Type type in _allTypes)
                _types.Items.Add(TypeDescriptor.GetAttributes(type).OfType<DescriptionAttribute>().FirstOrDefault()?.Description is string d && d.Length > 0 ? d : type.Name,
                    selectedTypes != null && selectedTypes.Contains(type));
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(_types);
            Controls.Add(buttons);
        }

        /// <summary>
        /// The ticked types, in the order of the list.
        /// </summary>
        public Type[] SelectedTypes
        {
            get { return _types.CheckedIndices.Cast<int>().Select(i => _allTypes[i]).ToArray(); }
        }
    }
}
