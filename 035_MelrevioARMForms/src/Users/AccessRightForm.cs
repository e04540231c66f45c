/*
 * A dialog for adding, editing or deleting one access right, each right tying a terminal window
 * and a FormMode to a rights group. The connection constructor fills the window combo with display
 * names from FunctionalWindow and the mode combo with FormMode member names, preselecting the
 * first item in each. A caller can then assign Style and RightRecord, which copies the record into
 * the controls. On OK the name is checked as non-empty and not already used, against rights read
 * through the connection. After an OK result, the RightRecord getter writes the controls back into
 * the record.
 */
using System.Data.OleDb;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.ARMForms.User;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Users
{
    using System;
    using static Common.Types;
    using ARMLib.Data;

    public class AccessRightForm : Form
    {
        /// <summary>
        /// Builds only the controls: the combos stay empty, no connection is kept, and the rights
        /// group id stays 0.
        /// </summary>
        public AccessRightForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps each TerminalForm to its localized display name. The window combo lists the values,
        /// while the record stores the key's enum name, so the two RightRecord accessors translate
        /// between them by linear search.
        /// </summary>
        public Dictionary<TerminalForm, string> FunctionalWindow = new Dictionary<TerminalForm, string>
                {
                    {TerminalForm.None, Resources.None },
                    {TerminalForm.AnalogueMeasures, Resources.AnalogueMeasures },
                    {TerminalForm.VectorMeasures, Resources.VectorMeasures },
                    {TerminalForm.ProtectMeasures, Resources.ProtectMeasures },
                    {TerminalForm.Hodograph, Resources.Hodograph },
                    {TerminalForm.DiscreteSignals, Resources.DiscreteSignals },
                    {TerminalForm.MemoryMap, Resources.MemoryMap },
                    {TerminalForm.ADCMeasures, Resources.ADCMeasures },
                    {TerminalForm.BlockStates, Resources.BlockStates},
                    {TerminalForm.ProtectUst, Resources.ProtectUst },
                    {TerminalForm.DTUst, Resources.DTUst },
                    {TerminalForm.ADCCoefUst, Resources.ADCCoefUst },
                    {TerminalForm.NominalUst, Resources.NominalUst },
                    {TerminalForm.OscillUst, Resources.OscillUst },
                    {TerminalForm.ProtIOUst, Resources.ProtIOUst },
                    {TerminalForm.MatrixUst, Resources.MatrixUst },
                    {TerminalForm.SysUst, Resources.SysUst },
                    {TerminalForm.RegUst, Resources.RegUst },
                    {TerminalForm.Registrator, Resources.Registrator },
                    {TerminalForm.Oscills, Resources.Oscills },
                    {TerminalForm.EmulIMOS, Resources.EmulIMOS },
                    {TerminalForm.EmulLogic, Resources.EmulLogic },
                    {TerminalForm.FileManager, Resources.FileManager },
                    {TerminalForm.RecCircuitMeasures, Resources.RecCircuitMeasures},
                    {TerminalForm.GraphDiscreteSignals, Resources.GraphDiscreteSignals },
                    {TerminalForm.UserAdministratorForm, Resources.UserAdministratorForm },
                    {TerminalForm.MenuEditor, Resources.MenuEditorForm },
                    {TerminalForm.CommonState, Resources.TerminalCommonStateForm},
                    {TerminalForm.BlockState, Resources.TerminalBlockStateForm},
                    {TerminalForm.SwitchRegistratorForm, Resources.SwitchRegistratorForm },
                    {TerminalForm.GraphMatrixForm, Resources.GraphMatrixForm },
                    {TerminalForm.LogicForm, Resources.LogicForm },
                    {TerminalForm.SwitchRegistratorUst, Resources.SwitchRegistratorUst},
                    {TerminalForm.OutMatrOffForm, Resources.OutMatrOffForm},
                    {TerminalForm.ProgramLiningsForm, Resources.ProgramLiningsForm},
                    {TerminalForm.SettingsVirtualForm, Resources.SettingsVirtualForm},
                    {TerminalForm.UserEditor, Resources.UserEditForm},
                    {TerminalForm.LogicElementSettingsForm, Resources.LogicElementSettingsForm},
                    {TerminalForm.IndicationMatrForm, Resources.IndicationMatrForm},
                    {TerminalForm.DSPDiagnosticForm, Resources.DSPDiagnosticForm },
                    {TerminalForm.LogicTestForm, Resources.LogicTestForm },
                    {TerminalForm.ConfigSettingsForm, Resources.ConfigSettingsForm },
                    {TerminalForm.DigitalInputsBoard, Resources.DigitalInputsBoard},
                    {TerminalForm.IndicationTestForm, Resources.IndicationTestForm},
                    {TerminalForm.RelayTestForm, Resources.RelayTestForm},
                    {TerminalForm.E1Measurands, Resources.E1Measurands},
                    {TerminalForm.E1AnalogChanelForm, Resources.E1AnalogChanelForm},
                    {TerminalForm.E1AnalogValueForm, Resources.E1AnalogValueForm},
                    {TerminalForm.E1DiscreteForm, Resources.E1DiscreteForm},
                    {TerminalForm.E1MailFunction, Resources.E1MailFunction},
                    {TerminalForm.E1Vectors, Resources.E1Vectors},
                    {TerminalForm.RegisteredEvents, Resources.RegEvents},
                    {TerminalForm.Access61850, Resources.Access61850},
                    {TerminalForm.EditingHardwareView, Resources.BlocksHardwareConfigurationView},
                    {TerminalForm.CalculatedMeasures, Resources.CalcMeasuresForm},
                    {TerminalForm.Iec61850DataSetForm, Resources.Iec61850DataSetForm},
                    {TerminalForm.Iec61850ReportBlockForm, Resources.Iec61850ReportBlockForm},
                    {TerminalForm.Iec61850InGooseForm, Resources.Iec61850InGooseForm},
                    {TerminalForm.Iec61850OutGooseForm, Resources.Iec61850OutGooseForm},
                    {TerminalForm.TrendForm, Resources.TrendsForm},
                    {TerminalForm.IndicationMeasuringsForm, Resources.IndicationMeasuringsForm},
                    {TerminalForm.CalculatedMeasuresUst, Resources.CalculatedMeasuresUst},
                    {TerminalForm.SwitchControlForm, Resources.SwitchControlForm},
                    {TerminalForm.BlockDelayForm, Resources.BlockDelayForm},
                    {TerminalForm.NetworkDiagnostics, Resources.NetworkDiagnostics},
                    {TerminalForm.TerminalDocuments, Resources.TerminalDocuments},
                    {TerminalForm.UserData, Resources.UserData},
                    {TerminalForm.CalcMeasSettings, Resources.CalcMeasSettings },
                    {TerminalForm.UpaskSettings, Resources.UpaskSettings},
                    {TerminalForm.UpaskMeasures, Resources.UpaskMeasures},
                    {TerminalForm.UpaskTrancieverTest, Resources.UpaskTrancieverTest},
                    {TerminalForm.ElectronicKeys, Resources.ElectronicKeys},
                    {TerminalForm.Iec61850NodesForm, Resources.Iec61850NodesForm},
                    {TerminalForm.SmvBlockStates, Resources.SmvBlockStatesForm},
                    {TerminalForm.ControlPermissionForm, Resources.ControlPermissionForm}
                };
        /// <summary>
        /// The getter writes into this same instance, so any record fields the dialog does not show
        /// keep the values of the record passed to the setter.
        /// </summary>
        private RightsRecord _rightRecord;
        private ToolTip toolTip1 = new ToolTip();

        /// <summary>
        /// Used only by the duplicate-name check in the OK handler.
        /// </summary>
        private readonly OleDbConnection _connection;
        /// <summary>
        /// Stamped onto every record the RightRecord getter returns, replacing the group the record
        /// had.
        /// </summary>
        private readonly int _rightGroupId;
        /// <summary>
        /// Defaults to Add, so the duplicate-name check runs unless the caller sets another style.
        /// </summary>
        private FormStyle _style = FormStyle.Add;

        private System.ComponentModel.IContainer components = null;
        private TextBox textBoxName;
        private Button buttonOK;
        private Label label1;
        private Panel panelData;
        private Button buttonCancel;
        private ComboBox comboBoxForm;
        private TextBox textBoxComment;
        private Label labelTerminalForm;
        private Label labelLongName;
        private Label label2;
        private ComboBox comboBoxMode;

        /// <summary>
        /// Write-only. Only Del changes the UI: it disables panelData, freezing every input, while
        /// OK and Cancel stay usable because they sit on the form, not the panel.
        /// </summary>
        public FormStyle Style 
        { 
            set
            {
                _style = value;
                switch (_style)
                {
                    case FormStyle.Del:
                        panelData.Enabled = false;
                        break;
                }
            }
        }
        public RightsRecord RightRecord
        {
            get
            {
                // Creates a fresh record when none was assigned, as when adding a new right.
                if(_rightRecord == null)
                    _rightRecord = new RightsRecord();
                _rightRecord.NameCurrentLanguage = textBoxName.Text.Trim();
                _rightRecord.LongNameCurrentLanguage = textBoxComment.Text.Trim();
                // Reverse lookup from the shown text to the enum name. If the combo shows the
                // Hodograph display string, FormName becomes "Hodograph". Reading SelectedItem
                // relies on a selection, which the connection constructor supplies.
                _rightRecord.FormName = FunctionalWindow.FirstOrDefault(rec => rec.Value == comboBoxForm.SelectedItem.ToString()).Key.ToString();
                _rightRecord.RightGroupID = _rightGroupId;
                // The combo holds names from Enum.GetNames, so Parse turns the selected name back
                // into its member, stored as its integer value.
                _rightRecord.FormMode = (int)Enum.Parse(typeof(FormMode), (string)comboBoxMode.SelectedItem);
                
                return _rightRecord;
            }
            set
            {
                _rightRecord = value;
                // Assigning null only drops the reference; the controls keep their current text.
                if (_rightRecord != null)
                {
                    textBoxName.Text = _rightRecord.NameCurrentLanguage;
                    textBoxComment.Text = _rightRecord.LongNameCurrentLanguage;
                    // Forward lookup: a FormName of "Hodograph" selects the Hodograph display
                    // string. A name with no key gives a null Value.
                    comboBoxForm.SelectedItem = FunctionalWindow.FirstOrDefault(rec => rec.Key.ToString() == _rightRecord.FormName).Value;
                    // The stored integer is cast back to FormMode and named so it matches an item
                    // from Enum.GetNames. A number with no member gives digits that match no item.
                    comboBoxMode.SelectedItem = ((FormMode)_rightRecord.FormMode).ToString();
                }
            }
        }

        public AccessRightForm(OleDbConnection connection, int rightGroupID)
        {
            InitializeComponent();
            _connection = connection;
            _rightGroupId = rightGroupID;
            // Both combos are filled only when a connection is given.
            if (_connection != null)
            {
                // Items are added in the dictionary's enumeration order, so the display text alone
                // identifies the window.
                FunctionalWindow.ToList().ForEach(elem => comboBoxForm.Items.Add(elem.Value));
                // Preselects the first entry so the getter has a SelectedItem even if the user
                // changes nothing.
                if (comboBoxForm.SelectedIndex == -1 && comboBoxForm.Items.Count > 0) comboBoxForm.SelectedIndex = 0;
                Enum.GetNames(typeof(FormMode)).ToList().ForEach(elem => comboBoxMode.Items.Add(elem));
                if (comboBoxMode.SelectedIndex == -1 && comboBoxMode.Items.Count > 0) comboBoxMode.SelectedIndex = 0;
            }            
        }

        /// <summary>
        /// Puts the cursor in the name box once the dialog is visible.
        /// </summary>
        private void AccessRightForm_Shown(object sender, EventArgs e)
        {
            textBoxName.Focus();
        }

        /// <summary>
        /// In Del mode all checks are skipped and OK confirms straight away.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (_style != FormStyle.Del)
            {
                // A blank or whitespace-only name is refused, except in SettingsWrite mode.
                if (textBoxName.Text.Trim() == string.Empty && _style != FormStyle.SettingsWrite)
                {
                    Common.Common.ShowInfo(Properties.Resources.AccessRightForm_RightNameIsNotSet);
                    textBoxName.Focus();

                    return;
                }
                // Reads every right on each click, with the listed fields combined as flags.
                RightsRecord[] rights = Melrevio.ARMLib.Data.Right.GetRights(_connection, RightFields.ID | RightFields.Name | RightFields.NameEnglish | RightFields.FormName | RightFields.RightGroupID | RightFields.LongNameSpanish | RightFields.LongNameEnglish | RightFields.FormMode | RightFields.LongName);
                // Case-insensitive match of the trimmed name against both Name and NameEnglish; "
                // admin " matches an existing "Admin". Skipped in Mod, where the record being
                // edited would match its own name.
                if (_style != FormStyle.Mod && rights.FirstOrDefault(right => right.Name.ToUpper().Equals(textBoxName.Text.Trim().ToUpper()) || right.NameEnglish.ToUpper().Equals(textBoxName.Text.Trim().ToUpper())) != null)
                {
                    // The message shows the untrimmed text as typed.
                    Common.Common.ShowError(String.Format(Properties.Resources.AccessRightForm_RightNameAlreadyExists, textBoxName.Text));
                    textBoxName.Focus();
                    
                    return;
                }
            }

            // Setting DialogResult closes the modal dialog and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shows the full selected display name, or an empty tip when nothing is selected.
        /// </summary>
        private void comboBoxForm_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(comboBoxForm, comboBoxForm.SelectedItem != null ? comboBoxForm.SelectedItem.ToString() : string.Empty);
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose rather than a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Cancel carries DialogResult.Cancel and is the CancelButton, so
        /// Esc closes the dialog. OK is the AcceptButton but has no DialogResult, so Enter only
        /// runs the validation handler, which alone decides whether to close.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessRightForm));
            this.textBoxName = new TextBox();
            this.buttonOK = new Button();
            this.label1 = new Label();
            this.panelData = new Panel();
            this.comboBoxMode = new ComboBox();
            this.comboBoxForm = new ComboBox();
            this.textBoxComment = new TextBox();
            this.label2 = new Label();
            this.labelTerminalForm = new Label();
            this.labelLongName = new Label();
            this.buttonCancel = new Button();
            this.panelData.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.comboBoxMode);
            this.panelData.Controls.Add(this.comboBoxForm);
            this.panelData.Controls.Add(this.textBoxComment);
            this.panelData.Controls.Add(this.textBoxName);
            this.panelData.Controls.Add(this.label2);
            this.panelData.Controls.Add(this.labelTerminalForm);
            this.panelData.Controls.Add(this.labelLongName);
            this.panelData.Controls.Add(this.label1);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMode, "comboBoxMode");
            this.comboBoxMode.Name = "comboBoxMode";
            // 
            // comboBoxForm
            // 
            this.comboBoxForm.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxForm.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxForm, "comboBoxForm");
            this.comboBoxForm.Name = "comboBoxForm";
            this.comboBoxForm.MouseHover += new EventHandler(this.comboBoxForm_MouseHover);
            // 
            // textBoxComment
            // 
            resources.ApplyResources(this.textBoxComment, "textBoxComment");
            this.textBoxComment.Name = "textBoxComment";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelTerminalForm
            // 
            resources.ApplyResources(this.labelTerminalForm, "labelTerminalForm");
            this.labelTerminalForm.Name = "labelTerminalForm";
            // 
            // labelLongName
            // 
            resources.ApplyResources(this.labelLongName, "labelLongName");
            this.labelLongName.Name = "labelLongName";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // AccessRightForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccessRightForm";
            this.Shown += new EventHandler(this.AccessRightForm_Shown);
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
