using System;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Gate.OscManager;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.Forms
{
    /// <summary>
    /// Edits where oscillograms are stored: the base folder, the order of the folder levels,
    /// the place levels (station, protected object, device) and the date level. The template of
    /// the resulting path is shown as it is edited; Settings gets the values on OK.
    /// </summary>
    public class OscillFolderPropertiesForm : Form
    {
        private readonly TextBox _basePath = new TextBox { Width = 300 };
        private readonly ComboBox _ierarchy = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly ComboBox _startDate = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly CheckBox _station = new CheckBox { Text = Resources.OscillFolderSettings_GetPlaceNodeName__ObjectName, AutoSize = true };
        private readonly CheckBox _protectObject = new CheckBox { Text = Resources.OscillFolderSettings_GetPlaceNodeName__SetupPlace, AutoSize = true };
        private readonly CheckBox _device = new CheckBox { Text = Resources.OscillFolderSettings_GetPlaceNodeName__DeviceName, AutoSize = true };
        private readonly Label _template = new Label { AutoSize = true };
        private OscillFolderSettings _settings = new OscillFolderSettings();

        public OscillFolderPropertiesForm()
        {
            Text = Resources.OscillFolderSettings_TreeIerarchy;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _ierarchy.Items.AddRange(Enum.GetValues(typeof(TreeIerarchy)).Cast<object>().ToArray());
            _startDate.Items.AddRange(Enum.GetValues(typeof(NodeStartDateType)).Cast<object>().ToArray());
            var browse = new Button { Text = "...", Width = 30 };
            browse.Click += BrowseClick;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) => Store(_settings);
            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
            layout.Controls.AddRange(new Control[]
            {
                new Label { Text = Resources.OscillFolderSettings_BasePath, AutoSize = true }, _basePath, browse,
                new Label { Text = Resources.OscillFolderSettings_TreeIerarchy, AutoSize = true }, _ierarchy,
                new Label { Text = Resources.OscillFolderSettings_NodePlaceType, AutoSize = true }, _station, _protectObject, _device,
                new Label { Text = Resources.OscillFolderSettings_NodeStartDateType, AutoSize = true }, _startDate,
                _template, ok, cancel
            });
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            _ierarchy.SelectedIndexChanged += (sender, e) => ShowTemplate();
            _startDate.SelectedIndexChanged += (sender, e) => ShowTemplate();
            foreach (var control in new Control[] { _basePath, _station, _protectObject, _device })
            {
                var check = control as CheckBox;
                if (check != null) check.CheckedChanged += (sender, e) => ShowTemplate();
                else control.TextChanged += (sender, e) => ShowTemplate();
            }
        }

        public OscillFolderSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                _basePath.Text = value.BasePath;
                _ierarchy.SelectedItem = value.Ierarchy;
                _startDate.SelectedItem = value.StartDateType;
                _station.Checked = (value.PlaceType & NodePlaceType.Station) != 0;
                _protectObject.Checked = (value.PlaceType & NodePlaceType.ProtectObject) != 0;
                _device.Checked = (value.PlaceType & NodePlaceType.Device) != 0;
                ShowTemplate();
            }
        }

        private void Store(OscillFolderSettings settings)
        {
            settings.BasePath = _basePath.Text;
            if (_ierarchy.SelectedItem != null) settings.Ierarchy = (TreeIerarchy)_ierarchy.SelectedItem;
            if (_startDate.SelectedItem != null) settings.StartDateType = (NodeStartDateType)_startDate.SelectedItem;
            settings.PlaceType = (_station.Checked ? NodePlaceType.Station : NodePlaceType.None)
                                 | (_protectObject.Checked ? NodePlaceType.ProtectObject : NodePlaceType.None)
                                 | (_device.Checked ? NodePlaceType.Device : NodePlaceType.None);
        }

        private void ShowTemplate()
        {
            var preview = new OscillFolderSettings();
            Store(preview);
            _template.Text = preview.GetPathTemplate(preview.Ierarchy);
        }

        private void BrowseClick(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = _basePath.Text })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _basePath.Text = dialog.SelectedPath;
        }
    }
}
