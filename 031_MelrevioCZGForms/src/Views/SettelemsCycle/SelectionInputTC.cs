using System;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGForms.ViewModels;

namespace Melrevio.CZGForms.Views.SettelemsCycle
{
    /// <summary>
    /// Chooses the input of a received settlement-cycle signal: the source type (TelealarmType)
    /// and a source of that type from the configuration. OK leaves the choice in the item's
    /// TelealarmTypeTemp and SignalSourceTemp; the caller applies them in an undoable command.
    /// </summary>
    public class SelectionInputTС : Form
    {
        private readonly ComboBox _type = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListBox _sources = new ListBox { Dock = DockStyle.Fill, DisplayMember = "SettlementCycleInputName" };
        private readonly CzgConfig2 _config;
        private readonly CycleSignalItemViewModel _item;

        public SelectionInputTС(CzgConfig2 config, CycleSignalItemViewModel item)
        {
            _config = config;
            _item = item;
            Text = item.Name;
            StartPosition = FormStartPosition.CenterParent;
            Width = 360;
            Height = 420;
            _type.Items.AddRange(Enum.GetValues(typeof(TelealarmType)).Cast<object>().ToArray());
            _type.SelectedIndexChanged += (s, e) => FillSources();
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(_sources);
            Controls.Add(_type);
            Controls.Add(buttons);
            _type.SelectedItem = item.TelealarmTypeTemp;
            _sources.SelectedItem = item.SignalSourceTemp;
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                // Setting the type clears the pending source, so the source is set after it.
                _item.TelealarmTypeTemp = (TelealarmType)(_type.SelectedItem ?? TelealarmType.none);
                _item.SignalSourceTemp = _sources.SelectedItem as ISettlementCycleSignalInput;
            };
        }

        private void FillSources()
        {
            _sources.Items.Clear();
            var type = (TelealarmType)(_type.SelectedItem ?? TelealarmType.none);
            if (type == TelealarmType.none) return;
            _sources.Items.AddRange(_config.GetSettlementInputSignalSource(_item.SettlementCycleSignal.SignalClass, type).Cast<object>().ToArray());
        }
    }
}
