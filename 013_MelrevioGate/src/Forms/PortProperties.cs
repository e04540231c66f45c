/*
 * Edits a LineSettings object in a modal dialog. Assigning LineSettings on the base class calls
 * LoadProperties, which copies each setting into its control and then calls the change handlers so
 * that every dependent control starts with the right enabled state. While the dialog is open, the
 * handlers keep controls consistent with one another. Closing with OK runs ValidateProperties and,
 * if mail is on, the mail settings check. A failed check shows an error and cancels the close;
 * otherwise SaveProperties writes the controls back. Closing any other way declines the mail
 * settings changes and saves nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Melrevio.Common;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.Forms
{
    public class PortProperties : PortPropertiesBase
    {
        /// <summary>
        /// Position of the second sync method item, which is forced whenever the protocol is IEC
        /// 103.
        /// </summary>
        private const int AsuIndex = 1;
        /// <summary>
        /// Oscillogram load date: read from settings on load, replaced by DateTime.Now when the
        /// user turns download on, and written back only if download is checked at save.
        /// </summary>
        private DateTime SaveTimeOscillLoad;
        /// <summary>
        /// True while LoadProperties runs, so the handler calls made during loading keep the loaded
        /// date instead of stamping the current time.
        /// </summary>
        private bool _isLoadProperties;

        protected Button ButtonCancel;
        protected Button OkButton;
        protected TextBox textBoxSyncTerminalAddress;
        protected Label labelSyncTerminalAddress;
        protected CheckBox checkBoxEnable;
        protected ComboBox comboBoxDeviceProtocol;
        protected Label label22;
        protected CheckBox checkBoxTimeSync;
        protected NumericUpDown numericUpDown2;
        protected Label label2;
        protected Panel panel1;
        protected Panel panel2;
        protected Label labelSyncMethod;
        protected ComboBox comboBoxSyncMethod;
        protected CheckBox checkBoxOscillDownload;
        protected Label labelOscPeriod;
        protected NumericUpDown numericUpDownOscDlPeriod;
        protected Panel panel3;
        protected Label labelTerminalAddress;
        protected TextBox textBoxTerminalAddress;
        protected Label labelRequestPeriod;
        protected NumericUpDown numericUpDownRequestPeriod;
        private CheckBox checkBoxSyncBroadcast;
        private Label labelOscFormat;
        private Label labelOscName;
        private ComboBox comboBoxOscFormat;
        private TextBox textBoxOscName;
        private CheckBox checkBoxOscSendMail;
        private Button buttonOscMailSettings;
        private CheckBox checkBoxExtendedFileFuncs;
        private Label label1;
        private FontDialog fontDialog1;
        private ComboBox comboBoxOscFileFormat;
        private IContainer components = null;

        public PortProperties()
        {
            InitializeComponent();
        }

        protected override void LoadProperties()
        {
            _isLoadProperties = true;

            // The data source is set first so the protocol selection below has items to match
            // against.
            comboBoxDeviceProtocol.DataSource = GetSupportedDeviceProtocols().ToList();

            checkBoxEnable.Checked = _lineSettings.Enabled.Value;
            checkBoxTimeSync.Checked = _lineSettings.SyncEnable.Value;
            numericUpDown2.Value = _lineSettings.SyncRequestPeiod.Value;
            // A protocol not in the list keeps the first item, as .NET's ComboBox does (Mono's clears it).
            if (comboBoxDeviceProtocol.Items.Contains(_lineSettings.ProtocolType.Value))
                comboBoxDeviceProtocol.SelectedItem = _lineSettings.ProtocolType.Value;
            comboBoxSyncMethod.SelectedItem = _lineSettings.SyncTime.Value.ToString();
            checkBoxOscillDownload.Checked = _lineSettings.OscLoadEnable.Value;
            SaveTimeOscillLoad = (DateTime)_lineSettings.OscLoadDate;
            numericUpDownOscDlPeriod.Value = _lineSettings.OscLoadUpdatesPeiod.Value;
            comboBoxOscFormat.SelectedIndex = (int)_lineSettings.OscNameFormat.Value;
            comboBoxOscFileFormat.SelectedIndex = (int)_lineSettings.OscFileFormat.Value;
            textBoxOscName.Text = _lineSettings.OscNamePrefix.Value;
            textBoxTerminalAddress.Text = _lineSettings.TeminalListStr;
            numericUpDownRequestPeriod.Value = _lineSettings.RequestPeiod.Value;
            textBoxSyncTerminalAddress.Text = _lineSettings.SyncTeminalListStr;
            // Broadcast is inferred when the sync address text is exactly "0", the same text
            // checkBoxSyncBroadcast_CheckedChanged writes.
            checkBoxSyncBroadcast.Checked = textBoxSyncTerminalAddress.Text.Equals("0");
            textBoxSyncTerminalAddress.Enabled = !checkBoxSyncBroadcast.Checked;
            // Same rule as comboBoxDeviceProtocol_SelectedValueChanged, applied here for the
            // loaded protocol.
            if ((DevProtocolType) comboBoxDeviceProtocol.SelectedValue == DevProtocolType.Iec103)
            {
                comboBoxSyncMethod.Enabled = false;
                comboBoxSyncMethod.SelectedIndex = AsuIndex;
            }
            else
            {
                comboBoxSyncMethod.Enabled = true;
            }
            checkBoxOscSendMail.Checked = (bool)_lineSettings.OscMailSettings.OscMailEnable;
            checkBoxExtendedFileFuncs.Checked = (bool)_lineSettings.ExtendedFileFuncs;
            // The handlers use neither argument, so they are called directly with nulls; this sets
            // enable states even when loading fired no change event.
            // checkBoxOscillDownload_CheckedChanged also refreshes the name box.
            checkBoxTimeSync_CheckedChanged(null, null);
            checkBoxOscillDownload_CheckedChanged(null, null);
            comboBoxOscFormat_SelectedIndexChanged(null, null);
            checkBoxOscSendMail_CheckedChanged(null, null);
            // Cleared so that later user clicks on the download checkbox stamp a new date.
            _isLoadProperties = false;

        }

        protected override void SaveProperties()
        {
            _lineSettings.Enabled.Value = checkBoxEnable.Checked;
            _lineSettings.SyncEnable.Value = checkBoxTimeSync.Checked;
            _lineSettings.SyncRequestPeiod.Value = (int)numericUpDown2.Value;
            _lineSettings.ProtocolType.Value = (DevProtocolType)comboBoxDeviceProtocol.SelectedItem;
            // The sync method is matched by item text: "SYBENOR" gives 0 and any other item gives
            // 1.
            _lineSettings.SyncTime.Value = (SyncFunction)(comboBoxSyncMethod.SelectedItem.ToString().Equals("SYBENOR") ? 0 : 1);
            _lineSettings.OscLoadEnable.Value = checkBoxOscillDownload.Checked;
            // With download off, the stored date is left as it was.
            if (checkBoxOscillDownload.Checked)
                _lineSettings.OscLoadDate.Value = SaveTimeOscillLoad;
            _lineSettings.OscLoadUpdatesPeiod.Value = Convert.ToInt32(numericUpDownOscDlPeriod.Value);
            _lineSettings.TeminalListStr = textBoxTerminalAddress.Text;
            _lineSettings.SyncTeminalListStr = textBoxSyncTerminalAddress.Text;
            _lineSettings.RequestPeiod.Value = (int)numericUpDownRequestPeriod.Value;
            // The index is cast straight to the enum, so the combo item order must match the enum
            // order; the same holds for the file format below.
            _lineSettings.OscNameFormat.Value = (OscNameFormat) comboBoxOscFormat.SelectedIndex;
            _lineSettings.OscFileFormat.Value = (OscFileFormat) comboBoxOscFileFormat.SelectedIndex;
            _lineSettings.OscNamePrefix.Value = textBoxOscName.Text;
            _lineSettings.OscMailSettings.OscMailEnable.Value = checkBoxOscSendMail.Checked;
            _lineSettings.ExtendedFileFuncs.Value = checkBoxExtendedFileFuncs.Checked;
        }

        /// <summary>
        /// Stops at the first failed rule and returns false with its resource message; errorMsg
        /// stays null only on success.
        /// </summary>
        protected virtual bool ValidateProperties(out string errorMsg)
        {
            errorMsg = null;

            // Only the whole string is trimmed, so "3, 7" gives "3" and " 7". byte.TryParse
            // accepts the surrounding spaces by default, so both entries pass.
            var addrList = textBoxTerminalAddress.Text.Trim().Split(
                new[] { ',' },
                StringSplitOptions.RemoveEmptyEntries).ToList();

            // Check that device address field is filled
            if (textBoxTerminalAddress.Text.Trim().Equals(string.Empty) || 
                addrList.Count == 0)
            {
                errorMsg = Resources.PortProperties_ValidateProperties_1;
                return false;
            }

            // Sync addresses are checked only while their box is enabled, that is, with sync on
            // and broadcast off. The broadcast "0" would otherwise fail the check below.
            if (textBoxSyncTerminalAddress.Enabled)
                addrList.AddRange(
                    textBoxSyncTerminalAddress.Text.Trim().Split(
                    new[] { ',' },
                    StringSplitOptions.RemoveEmptyEntries));

            foreach (var salve in addrList)
            {
                byte num;
                // Each entry must parse as a byte from 1 to 255; for example "0", "256", "-1" and
                // "x" are all rejected.
                if (!byte.TryParse(salve, out num) || num < 1)
                {
                    errorMsg = Resources.PortProperties_ValidateProperties_2;
                    return false;
                }

            }

            // Index 2 is the choice that enables textBoxOscName, so the name text is checked only
            // then.
            if (comboBoxOscFormat.SelectedIndex == 2)
            {
                if (string.IsNullOrEmpty(textBoxOscName.Text))
                {
                    errorMsg = Resources.PortProperties_ValidateProperties_OscNameEmpty;
                    return false;
                }
                var invalidChars = Path.GetInvalidPathChars();

                // Path.GetInvalidPathChars does not include the separators, so they are added to
                // keep the name to a single path segment.
                invalidChars = invalidChars.Concat(new[] {'\\','/'}).ToArray();

                var varLetters = textBoxOscName.Text;
                foreach (char letter in varLetters)
                {
                    if (invalidChars.Contains(letter))
                    {
                        errorMsg = Resources.PortProperties_ValidateProperties_OscNameInvalid;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Yields nothing here; an override supplies the protocols shown in the protocol combo.
        /// </summary>
        protected virtual IEnumerable<DevProtocolType> GetSupportedDeviceProtocols()
        {
            yield break;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // With no settings assigned, there is nothing to validate, decline or save.
            if (_lineSettings == null)
                return;

            if (DialogResult != DialogResult.OK)
            {
                // Mail settings edited through OscMailSettingsForm are rolled back. The other
                // settings need no rollback because SaveProperties is not called.
                _lineSettings.OscMailSettings.DeclineChanges();
                return;
            }

            string errorMessage;

            if (!ValidateProperties(out errorMessage))
            {
                // Fallback for an override that returns false without setting a message.
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = Resources.PortProperties_OnFormClosing;

                }
                Common.Common.ShowError(errorMessage);
                // Cancelling the close keeps the dialog open so the user can correct the input.
                e.Cancel = true;
                return;
            }

            // Mail configuration is required only when sending mail is checked.
            if (checkBoxOscSendMail.Checked)
            {
                if (!_lineSettings.OscMailSettings.Validate())
                {
                    Common.Common.ShowError(
                        Resources.PortProperties_OnFormClosing_TheMailClientIsNotConfigured);
                    e.Cancel = true;
                    return;
                }
            }

            // Saving comes last, after every check has passed, so a rejected close writes nothing.
            SaveProperties();
        }

        private void checkBoxSyncBroadcast_CheckedChanged(object sender, EventArgs e)
        {
            // Writing "0" here is what LoadProperties later recognises as broadcast.
            if (checkBoxSyncBroadcast.Checked)
                textBoxSyncTerminalAddress.Text = "0";
            textBoxSyncTerminalAddress.Enabled = !checkBoxSyncBroadcast.Checked;
        }

        private void comboBoxDeviceProtocol_SelectedValueChanged(object sender, EventArgs e)
        {
            if ((DevProtocolType)comboBoxDeviceProtocol.SelectedValue == DevProtocolType.Iec103)
            {
                comboBoxSyncMethod.Enabled = false;
                // Forces the second sync method item; SaveProperties stores any item other than
                // "SYBENOR" as 1.
                comboBoxSyncMethod.SelectedIndex = AsuIndex;
            }
            else
            {
                comboBoxSyncMethod.Enabled = true;
            }
        }

        /// <summary>
        /// Lets digits, commas, spaces and control keys such as Backspace through, and swallows
        /// every other key. Both address boxes share this handler.
        /// </summary>
        public void textBoxTerminalAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ',' || e.KeyChar == ' ')
                return;
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                e.Handled = true;
        }

        private void checkBoxTimeSync_CheckedChanged(object sender, EventArgs e)
        {
            // All sync controls follow the main sync checkbox. The address box also stays disabled
            // while broadcast is on, and the method combo stays disabled for IEC 103.
            numericUpDown2.Enabled = checkBoxSyncBroadcast.Enabled = checkBoxTimeSync.Checked;
            comboBoxSyncMethod.Enabled = checkBoxTimeSync.Checked &&
                !Equals(comboBoxDeviceProtocol.SelectedValue, DevProtocolType.Iec103);
            textBoxSyncTerminalAddress.Enabled = !checkBoxSyncBroadcast.Checked && checkBoxTimeSync.Checked;

        }

        private void checkBoxOscillDownload_CheckedChanged(object sender, EventArgs e)
        {
            // A single chained assignment turns the period, format, file format and send mail
            // controls on or off together with download.
            numericUpDownOscDlPeriod.Enabled = comboBoxOscFormat.Enabled = checkBoxOscSendMail.Enabled
                = comboBoxOscFileFormat.Enabled = checkBoxOscillDownload.Checked;
            // Unchecking send mail also fires its handler, which disables the mail settings
            // button.
            if (!checkBoxOscillDownload.Checked)
                checkBoxOscSendMail.Checked = false;

            if (checkBoxOscillDownload.Checked && !_isLoadProperties)
                SaveTimeOscillLoad = DateTime.Now;

            // The name box depends on the format combo being enabled as well, so it is refreshed
            // here.
            comboBoxOscFormat_SelectedIndexChanged(null, null);
        }

        private void comboBoxOscFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            textBoxOscName.Enabled = comboBoxOscFormat.SelectedIndex == 2;
        }

        private void buttonOscMailSettings_Click(object sender, EventArgs e)
        {
            // The dialog receives the same LineSettings object and its result is ignored. The mail
            // settings are validated or declined later, when this form closes.
            using (var frm = new OscMailSettingsForm(_lineSettings))
            {
                frm.ShowDialog(this);
            }
        }

        private void checkBoxOscSendMail_CheckedChanged(object sender, EventArgs e)
        {
            buttonOscMailSettings.Enabled = checkBoxOscSendMail.Checked;
        }

        private void textBoxOscName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '_')
                e.KeyChar = ',';
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The three numeric boxes range from 100 to 1,000,000 and default to
        /// 1000, and the enable checkbox starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PortProperties));
            this.OkButton = new Button();
            this.ButtonCancel = new Button();
            this.buttonOscMailSettings = new Button();
            this.checkBoxOscSendMail = new CheckBox();
            this.textBoxOscName = new TextBox();
            this.comboBoxOscFormat = new ComboBox();
            this.checkBoxEnable = new CheckBox();
            this.comboBoxDeviceProtocol = new ComboBox();
            this.label22 = new Label();
            this.checkBoxTimeSync = new CheckBox();
            this.numericUpDown2 = new NumericUpDown();
            this.label2 = new Label();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.labelSyncMethod = new Label();
            this.comboBoxSyncMethod = new ComboBox();
            this.checkBoxOscillDownload = new CheckBox();
            this.labelOscPeriod = new Label();
            this.numericUpDownOscDlPeriod = new NumericUpDown();
            this.panel3 = new Panel();
            this.labelTerminalAddress = new Label();
            this.textBoxTerminalAddress = new TextBox();
            this.labelRequestPeriod = new Label();
            this.numericUpDownRequestPeriod = new NumericUpDown();
            this.textBoxSyncTerminalAddress = new TextBox();
            this.labelSyncTerminalAddress = new Label();
            this.checkBoxSyncBroadcast = new CheckBox();
            this.labelOscFormat = new Label();
            this.labelOscName = new Label();
            this.checkBoxExtendedFileFuncs = new CheckBox();
            this.label1 = new Label();
            this.fontDialog1 = new FontDialog();
            this.comboBoxOscFileFormat = new ComboBox();
            ((ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownOscDlPeriod)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownRequestPeriod)).BeginInit();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            resources.ApplyResources(this.OkButton, "OkButton");
            this.OkButton.DialogResult = DialogResult.OK;
            this.OkButton.Name = "OkButton";
            this.OkButton.UseVisualStyleBackColor = true;
            // 
            // ButtonCancel
            // 
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOscMailSettings
            // 
            resources.ApplyResources(this.buttonOscMailSettings, "buttonOscMailSettings");
            this.buttonOscMailSettings.Name = "buttonOscMailSettings";
            this.buttonOscMailSettings.UseVisualStyleBackColor = true;
            this.buttonOscMailSettings.Click += new EventHandler(this.buttonOscMailSettings_Click);
            // 
            // checkBoxOscSendMail
            // 
            resources.ApplyResources(this.checkBoxOscSendMail, "checkBoxOscSendMail");
            this.checkBoxOscSendMail.Name = "checkBoxOscSendMail";
            this.checkBoxOscSendMail.UseVisualStyleBackColor = true;
            this.checkBoxOscSendMail.CheckedChanged += new EventHandler(this.checkBoxOscSendMail_CheckedChanged);
            // 
            // textBoxOscName
            // 
            resources.ApplyResources(this.textBoxOscName, "textBoxOscName");
            this.textBoxOscName.Name = "textBoxOscName";
            this.textBoxOscName.KeyPress += new KeyPressEventHandler(this.textBoxOscName_KeyPress);
            // 
            // comboBoxOscFormat
            // 
            resources.ApplyResources(this.comboBoxOscFormat, "comboBoxOscFormat");
            this.comboBoxOscFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOscFormat.FormattingEnabled = true;
            this.comboBoxOscFormat.Items.AddRange(new object[] {
                resources.GetString("comboBoxOscFormat.Items"),
                resources.GetString("comboBoxOscFormat.Items1"),
                resources.GetString("comboBoxOscFormat.Items2")});
            this.comboBoxOscFormat.Name = "comboBoxOscFormat";
            this.comboBoxOscFormat.SelectedIndexChanged += new EventHandler(this.comboBoxOscFormat_SelectedIndexChanged);
            // 
            // checkBoxEnable
            // 
            resources.ApplyResources(this.checkBoxEnable, "checkBoxEnable");
            this.checkBoxEnable.Checked = true;
            this.checkBoxEnable.CheckState = CheckState.Checked;
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.UseVisualStyleBackColor = true;
            // 
            // comboBoxDeviceProtocol
            // 
            resources.ApplyResources(this.comboBoxDeviceProtocol, "comboBoxDeviceProtocol");
            this.comboBoxDeviceProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDeviceProtocol.FormattingEnabled = true;
            this.comboBoxDeviceProtocol.Items.AddRange(new object[] {
                resources.GetString("comboBoxDeviceProtocol.Items"),
                resources.GetString("comboBoxDeviceProtocol.Items1"),
                resources.GetString("comboBoxDeviceProtocol.Items2")});
            this.comboBoxDeviceProtocol.Name = "comboBoxDeviceProtocol";
            this.comboBoxDeviceProtocol.SelectedValueChanged += new EventHandler(this.comboBoxDeviceProtocol_SelectedValueChanged);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // checkBoxTimeSync
            // 
            resources.ApplyResources(this.checkBoxTimeSync, "checkBoxTimeSync");
            this.checkBoxTimeSync.Name = "checkBoxTimeSync";
            this.checkBoxTimeSync.UseVisualStyleBackColor = true;
            this.checkBoxTimeSync.CheckedChanged += new EventHandler(this.checkBoxTimeSync_CheckedChanged);
            // 
            // numericUpDown2
            // 
            resources.ApplyResources(this.numericUpDown2, "numericUpDown2");
            this.numericUpDown2.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numericUpDown2.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = Color.Silver;
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = Color.Silver;
            this.panel2.Name = "panel2";
            // 
            // labelSyncMethod
            // 
            resources.ApplyResources(this.labelSyncMethod, "labelSyncMethod");
            this.labelSyncMethod.Name = "labelSyncMethod";
            // 
            // comboBoxSyncMethod
            // 
            resources.ApplyResources(this.comboBoxSyncMethod, "comboBoxSyncMethod");
            this.comboBoxSyncMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSyncMethod.FormattingEnabled = true;
            this.comboBoxSyncMethod.Items.AddRange(new object[] {
                resources.GetString("comboBoxSyncMethod.Items"),
                resources.GetString("comboBoxSyncMethod.Items1")});
            this.comboBoxSyncMethod.Name = "comboBoxSyncMethod";
            // 
            // checkBoxOscillDownload
            // 
            resources.ApplyResources(this.checkBoxOscillDownload, "checkBoxOscillDownload");
            this.checkBoxOscillDownload.Name = "checkBoxOscillDownload";
            this.checkBoxOscillDownload.UseVisualStyleBackColor = true;
            this.checkBoxOscillDownload.CheckedChanged += new EventHandler(this.checkBoxOscillDownload_CheckedChanged);
            // 
            // labelOscPeriod
            // 
            resources.ApplyResources(this.labelOscPeriod, "labelOscPeriod");
            this.labelOscPeriod.Name = "labelOscPeriod";
            // 
            // numericUpDownOscDlPeriod
            // 
            resources.ApplyResources(this.numericUpDownOscDlPeriod, "numericUpDownOscDlPeriod");
            this.numericUpDownOscDlPeriod.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numericUpDownOscDlPeriod.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownOscDlPeriod.Name = "numericUpDownOscDlPeriod";
            this.numericUpDownOscDlPeriod.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = Color.Silver;
            this.panel3.Name = "panel3";
            // 
            // labelTerminalAddress
            // 
            resources.ApplyResources(this.labelTerminalAddress, "labelTerminalAddress");
            this.labelTerminalAddress.Name = "labelTerminalAddress";
            // 
            // textBoxTerminalAddress
            // 
            resources.ApplyResources(this.textBoxTerminalAddress, "textBoxTerminalAddress");
            this.textBoxTerminalAddress.Name = "textBoxTerminalAddress";
            this.textBoxTerminalAddress.KeyPress += new KeyPressEventHandler(this.textBoxTerminalAddress_KeyPress);
            // 
            // labelRequestPeriod
            // 
            resources.ApplyResources(this.labelRequestPeriod, "labelRequestPeriod");
            this.labelRequestPeriod.Name = "labelRequestPeriod";
            // 
            // numericUpDownRequestPeriod
            // 
            resources.ApplyResources(this.numericUpDownRequestPeriod, "numericUpDownRequestPeriod");
            this.numericUpDownRequestPeriod.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numericUpDownRequestPeriod.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownRequestPeriod.Name = "numericUpDownRequestPeriod";
            this.numericUpDownRequestPeriod.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // textBoxSyncTerminalAddress
            // 
            resources.ApplyResources(this.textBoxSyncTerminalAddress, "textBoxSyncTerminalAddress");
            this.textBoxSyncTerminalAddress.Name = "textBoxSyncTerminalAddress";
            this.textBoxSyncTerminalAddress.KeyPress += new KeyPressEventHandler(this.textBoxTerminalAddress_KeyPress);
            // 
            // labelSyncTerminalAddress
            // 
            resources.ApplyResources(this.labelSyncTerminalAddress, "labelSyncTerminalAddress");
            this.labelSyncTerminalAddress.Name = "labelSyncTerminalAddress";
            // 
            // checkBoxSyncBroadcast
            // 
            resources.ApplyResources(this.checkBoxSyncBroadcast, "checkBoxSyncBroadcast");
            this.checkBoxSyncBroadcast.Name = "checkBoxSyncBroadcast";
            this.checkBoxSyncBroadcast.UseVisualStyleBackColor = true;
            this.checkBoxSyncBroadcast.CheckedChanged += new EventHandler(this.checkBoxSyncBroadcast_CheckedChanged);
            // 
            // labelOscFormat
            // 
            resources.ApplyResources(this.labelOscFormat, "labelOscFormat");
            this.labelOscFormat.Name = "labelOscFormat";
            // 
            // labelOscName
            // 
            resources.ApplyResources(this.labelOscName, "labelOscName");
            this.labelOscName.Name = "labelOscName";
            // 
            // checkBoxExtendedFileFuncs
            // 
            resources.ApplyResources(this.checkBoxExtendedFileFuncs, "checkBoxExtendedFileFuncs");
            this.checkBoxExtendedFileFuncs.Name = "checkBoxExtendedFileFuncs";
            this.checkBoxExtendedFileFuncs.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxOscFileFormat
            // 
            this.comboBoxOscFileFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOscFileFormat.FormattingEnabled = true;
            this.comboBoxOscFileFormat.Items.AddRange(new object[] {
                resources.GetString("comboBoxOscFileFormat.Items"),
                resources.GetString("comboBoxOscFileFormat.Items1")});
            resources.ApplyResources(this.comboBoxOscFileFormat, "comboBoxOscFileFormat");
            this.comboBoxOscFileFormat.Name = "comboBoxOscFileFormat";
            // 
            // PortProperties
            // 
            this.AcceptButton = this.OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.Controls.Add(this.comboBoxOscFileFormat);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxExtendedFileFuncs);
            this.Controls.Add(this.buttonOscMailSettings);
            this.Controls.Add(this.checkBoxOscSendMail);
            this.Controls.Add(this.textBoxOscName);
            this.Controls.Add(this.comboBoxOscFormat);
            this.Controls.Add(this.labelOscName);
            this.Controls.Add(this.labelOscFormat);
            this.Controls.Add(this.checkBoxSyncBroadcast);
            this.Controls.Add(this.textBoxSyncTerminalAddress);
            this.Controls.Add(this.labelSyncTerminalAddress);
            this.Controls.Add(this.labelRequestPeriod);
            this.Controls.Add(this.textBoxTerminalAddress);
            this.Controls.Add(this.labelTerminalAddress);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.labelOscPeriod);
            this.Controls.Add(this.numericUpDownOscDlPeriod);
            this.Controls.Add(this.checkBoxOscillDownload);
            this.Controls.Add(this.comboBoxSyncMethod);
            this.Controls.Add(this.labelSyncMethod);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDownRequestPeriod);
            this.Controls.Add(this.numericUpDown2);
            this.Controls.Add(this.checkBoxTimeSync);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.comboBoxDeviceProtocol);
            this.Controls.Add(this.checkBoxEnable);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ButtonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PortProperties";
            this.ShowInTaskbar = false;
            ((ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((ISupportInitialize)(this.numericUpDownOscDlPeriod)).EndInit();
            ((ISupportInitialize)(this.numericUpDownRequestPeriod)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
