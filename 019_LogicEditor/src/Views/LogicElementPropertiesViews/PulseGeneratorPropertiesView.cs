/*
 * Shows a dialog for a pulse generator element: its name, its period and pulse width in seconds,
 * and the labels of its on/off input and its output. Assigning LogicSchemeElement loads the
 * element. Optional period and length limits bound the two numbers and control their rounding and
 * decimal places; the period limit is read when the element loads, so it must be set first. Number
 * boxes are filtered while typing and checked on leaving them. When the dialog closes with OK,
 * OnFormClosing validates everything again and only then writes the values back, cancelling the
 * close on any error.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Melrevio.Common;
using Melrevio.CZGLib.LZG2;
using Melrevio.UUtils;
using Syrotec.AltFXtension;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public class PulseGeneratorPropertiesView : Form, ILogicSchemeElementPropertiesView
    {
        private GroupBox groupBox1;
        private TextBox txtBxOutputLabel;
        private Label label5;
        private TextBox txtBxPulseWidthInSeconds;
        private Label label4;
        private TextBox txtBxSignalPeriodInSeconds;
        private Label label3;
        private TextBox txtBxName;
        private Label label2;
        private Button btnCancel;
        private Button btnOk;
        private TextBox txtBxInputLabel;
        private Label label6;
        private LogicElementOwningProtectEditor logicElementOwningProtectEditor;
        private PulseGenerator _pulseGenerator;
        private Panel panel1;

        /// <summary>
        /// Write-only. A null value means no range check or rounding for the period box, and
        /// GetPrecision falls back to 4 decimals.
        /// </summary>
        public LzgLimitRange LzgLimitPeriod
        {
            set { lzgLimit_Period = value; }
        }

        /// <summary>
        /// Write-only limit for the pulse width box. Every box other than the period box also uses
        /// it for the period-versus-width check.
        /// </summary>
        public LzgLimitRange LzgLimitLength
        {
            set { lzgLimit_Length = value; }
        }

        private LzgLimitRange lzgLimit_Period = default(LzgLimitRange);
        private LzgLimitRange lzgLimit_Length = default(LzgLimitRange);

        public PulseGeneratorPropertiesView()
        {
            InitializeComponent();
        }

        private void LoadElementProperties(PulseGenerator element)
        {
            txtBxName.Text = element.Name;
            txtBxSignalPeriodInSeconds.Text = element.Period.TotalSeconds.ToString("F" + GetPrecision());
            txtBxPulseWidthInSeconds.Text = element.PulseWidth.TotalSeconds.ToString("F" + GetPrecision());
            txtBxInputLabel.Text = element.OnOffInput.Label;
            txtBxOutputLabel.Text = element.Output.Label;

            // The protect editor gets the same element here; its changes are applied only by
            // Commit in SaveElementProperties.
            logicElementOwningProtectEditor.SetLogicalElement(element);
        }

        private void SaveElementProperties(PulseGenerator element)
        {
            element.Name = txtBxName.Text;
            element.Period = TimeSpan.FromSeconds(Utils.ParseDouble(txtBxSignalPeriodInSeconds.Text));
            element.PulseWidth = TimeSpan.FromSeconds(Utils.ParseDouble(txtBxPulseWidthInSeconds.Text));
            // Only the label changes; bit number, connector name and connector number are passed
            // back unchanged.
            element.OnOffInput.UpdateProperties(txtBxInputLabel.Text, element.OnOffInput.BitNumber,
                element.OnOffInput.InOutName, element.OnOffInput.InOutNumber, null, true);
            element.Output.UpdateProperties(txtBxOutputLabel.Text, element.Output.BitNumber, element.Output.InOutName,
                element.Output.InOutNumber, null, true);

            logicElementOwningProtectEditor.Commit();
        }

        private bool ValidateProperties(out string errorMsg)
        {
            double signalPeriod = Utils.ParseDouble(txtBxSignalPeriodInSeconds.Text);
            double signalPulse = Utils.ParseDouble(txtBxPulseWidthInSeconds.Text);
            // This check runs first and moves no focus. Equal period and width pass here but are
            // rejected later by ValidatingSignalPulseValue when the box's limit is set.
            if (signalPeriod < signalPulse)
            {
                errorMsg = Resources.PulseLengthError;
                return false;
            }

            errorMsg = ValidatingSignalPulseValue(txtBxSignalPeriodInSeconds);
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                txtBxSignalPeriodInSeconds.Focus();
                return false;
            }

            errorMsg = ValidatingSignalPulseValue(txtBxPulseWidthInSeconds);
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                txtBxPulseWidthInSeconds.Focus();
                return false;
            }

            string outLabel = (txtBxOutputLabel.Text ?? string.Empty).Trim();
            // A duplicate output label is an error only when it is non-empty and differs from the
            // current label, so keeping or clearing the label always passes.
            if (_pulseGenerator.LgcSchemeEditor != null && outLabel != _pulseGenerator.Outputs[0].Label.Trim()
                && !string.IsNullOrEmpty(outLabel) && _pulseGenerator.LgcSchemeEditor.LabelAlreadyExistInScheme(outLabel, _pulseGenerator))
            {
                errorMsg = string.Format(Resources.LabelAlreadyExistInScheme, outLabel);
                txtBxOutputLabel.Focus();
                return false;
            }

            errorMsg = string.Empty;
            return true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Validation and saving run only for an OK close that nothing else has cancelled;
            // Cancel or the window's close button skip both.
            if (e.Cancel || DialogResult != DialogResult.OK)
                return;

            string errorMsg;
            if (!ValidateProperties(out errorMsg))
            {
                MessageBox.Show(errorMsg, Resources.PulseGeneratorError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling keeps the dialog open with the edits in place.
                e.Cancel = true;
                return;
            }

            SaveElementProperties(_pulseGenerator);
        }

        public LogicSchemeObject LogicSchemeElement
        {
            get { return _pulseGenerator; }
            set
            {
                _pulseGenerator = value as PulseGenerator;
                LoadElementProperties(_pulseGenerator);
            }
        }

        DialogResult ILogicSchemeElementPropertiesView.ShowDialog()
        {
            // Forwards to Form.ShowDialog, so callers holding the interface open the form modally.
            return ShowDialog();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PulseGeneratorPropertiesView));
            this.groupBox1 = new GroupBox();
            this.txtBxInputLabel = new TextBox();
            this.label6 = new Label();
            this.txtBxOutputLabel = new TextBox();
            this.label5 = new Label();
            this.txtBxPulseWidthInSeconds = new TextBox();
            this.label4 = new Label();
            this.txtBxSignalPeriodInSeconds = new TextBox();
            this.label3 = new Label();
            this.txtBxName = new TextBox();
            this.label2 = new Label();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.panel1 = new Panel();
            this.logicElementOwningProtectEditor = new LogicElementOwningProtectEditor();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.logicElementOwningProtectEditor);
            this.groupBox1.Controls.Add(this.txtBxInputLabel);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtBxOutputLabel);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtBxPulseWidthInSeconds);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtBxSignalPeriodInSeconds);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtBxName);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtBxInputLabel
            // 
            resources.ApplyResources(this.txtBxInputLabel, "txtBxInputLabel");
            this.txtBxInputLabel.Name = "txtBxInputLabel";
            this.txtBxInputLabel.Validated += new EventHandler(this.txtBox_Validated);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtBxOutputLabel
            // 
            resources.ApplyResources(this.txtBxOutputLabel, "txtBxOutputLabel");
            this.txtBxOutputLabel.Name = "txtBxOutputLabel";
            this.txtBxOutputLabel.Validated += new EventHandler(this.txtBox_Validated);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtBxPulseWidthInSeconds
            // 
            resources.ApplyResources(this.txtBxPulseWidthInSeconds, "txtBxPulseWidthInSeconds");
            this.txtBxPulseWidthInSeconds.Name = "txtBxPulseWidthInSeconds";
            this.txtBxPulseWidthInSeconds.TextChanged += new EventHandler(this.txtBxSignalPeriodInSeconds_TextChanged);
            this.txtBxPulseWidthInSeconds.Validating += new CancelEventHandler(this.txtBox_Validating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtBxSignalPeriodInSeconds
            // 
            resources.ApplyResources(this.txtBxSignalPeriodInSeconds, "txtBxSignalPeriodInSeconds");
            this.txtBxSignalPeriodInSeconds.Name = "txtBxSignalPeriodInSeconds";
            this.txtBxSignalPeriodInSeconds.TextChanged += new EventHandler(this.txtBxSignalPeriodInSeconds_TextChanged);
            this.txtBxSignalPeriodInSeconds.Validating += new CancelEventHandler(this.txtBox_Validating);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtBxName
            // 
            resources.ApplyResources(this.txtBxName, "txtBxName");
            this.txtBxName.Name = "txtBxName";
            this.txtBxName.Validating += new CancelEventHandler(this.txtBox_Validating);
            this.txtBxName.Validated += new EventHandler(this.txtBox_Validated);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // logicElementOwningProtectEditor
            // 
            resources.ApplyResources(this.logicElementOwningProtectEditor, "logicElementOwningProtectEditor");
            this.logicElementOwningProtectEditor.Name = "logicElementOwningProtectEditor";
            // 
            // PulseGeneratorPropertiesView
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PulseGeneratorPropertiesView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void txtBox_Validating(object sender, CancelEventArgs e)
        {
            var box = (TextBox)sender;
            // Any non-null message cancels leaving the box, so focus stays there. A rejected
            // number has already been reset to the element's stored value.
            string errorMsg = ValidatingSignalPulseValue(box); ;
            if (errorMsg == null)
                return;

            e.Cancel = true;
            MessageBox.Show(errorMsg, Resources.PulseGeneratorError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private string ValidatingSignalPulseValue(TextBox txtBox)
        {
            string value = txtBox.Text;
            string errorMsg = null;
            // Only the period box uses the period limit; every other box, the name box included,
            // gets the length limit.
            bool IsSignalPeriod = txtBox == txtBxSignalPeriodInSeconds;
            LzgLimitRange lgzLimit = txtBox == txtBxSignalPeriodInSeconds ? lzgLimit_Period : lzgLimit_Length;

            if (IsSignalPeriod || txtBox == txtBxPulseWidthInSeconds)
            {
                double outVal;
                // The check fails when the text does not parse, or when a limit is set and the
                // value lies outside Min to Max as tested by NotInRange.
                if (!Utils.TryParseDouble(value, out outVal) || 
                    (IsSignalPeriod ? 
                        (lzgLimit_Period != null && outVal.NotInRange(new RealRange(lzgLimit_Period.Min, lzgLimit_Period.Max))) : 
                        (lzgLimit_Length != null && outVal.NotInRange(new RealRange(lzgLimit_Length.Min, lzgLimit_Length.Max)))))
                {
                    bool isOutputLabel = txtBox == txtBxPulseWidthInSeconds;
                    errorMsg = lgzLimit != null ?
                        string.Format(Resources.ValueMustBeInRange, lgzLimit.Min, lgzLimit.Max) : (Resources.ValueNotInRange);
                    // Invalid input is replaced by the element's saved value, not by the last
                    // valid text.
                    txtBox.Text = (isOutputLabel ? _pulseGenerator.PulseWidth.TotalSeconds : _pulseGenerator.Period.TotalSeconds)
                        .ToString("F" + GetPrecision());
                }

                // A valid number is rounded to the limit's fractional digits and reformatted; for
                // example, with 2 digits and a precision of 4, 1.234 becomes 1.2300.
                if (errorMsg == null && lgzLimit != null)
                    txtBox.Text = Math.Round(outVal, lgzLimit.GetFractionalDigits).ToString("F" + GetPrecision());
            }

            // A period that is not greater than the width is rejected, so 2 and 2 fails here. This
            // runs only when lgzLimit is set, which for the name box means a length limit.
            if (errorMsg == null && Utils.ParseDouble(txtBxSignalPeriodInSeconds.Text) <= Utils.ParseDouble(txtBxPulseWidthInSeconds.Text) && lgzLimit != null)
                errorMsg = Resources.PulseLengthError;

            return errorMsg;
        }

        private void txtBox_Validated(object sender, EventArgs e)
        {
            var txtBox = (TextBox)sender;
            txtBox.Text = (txtBox.Text ?? string.Empty).Trim();

            // Routing goes by control name. Only the input label box contains "Input", so the
            // output label box and the name box both take the output branch.
            if (txtBox.Name.Contains("Input"))
            {
                string currLabel = _pulseGenerator.Inputs[0].Label.Trim();
                // An unchanged label is skipped; otherwise the scheme editor decides whether the
                // new input label may be used, given IsFlex.
                if (_pulseGenerator.LgcSchemeEditor != null && txtBox.Text != currLabel
                    && !_pulseGenerator.LgcSchemeEditor.InputLabelCanUseInScheme(_pulseGenerator.IsFlex, txtBox.Text, currLabel))
                {
                    Common.ShowError(Resources.BaseElementLabelsPropertiesForm_CellValidating_Msg);
                    txtBox.Focus();
                }
            }
            else
            {
                string currLabel = _pulseGenerator.Outputs[0].Label.Trim();
                // The two output checks run independently, so one edit can show both errors. Focus
                // is moved back, but since this is the Validated event the text is not undone.
                if (_pulseGenerator.LgcSchemeEditor != null && txtBox.Text != currLabel && !string.IsNullOrEmpty(txtBox.Text.Trim())
                    && _pulseGenerator.LgcSchemeEditor.LabelAlreadyExistInScheme(txtBox.Text, _pulseGenerator))
                {
                    Common.ShowError(string.Format(Resources.LabelAlreadyExistInScheme, txtBox.Text));
                    txtBox.Focus();
                }
                if (_pulseGenerator.LgcSchemeEditor != null && txtBox.Text != currLabel && !string.IsNullOrEmpty(txtBox.Text.Trim())
                    && !_pulseGenerator.LgcSchemeEditor.OutputLabelCanUseInScheme(_pulseGenerator.IsFlex, txtBox.Text, currLabel))
                {
                    Common.ShowError(Resources.BaseElementLabelsPropertiesForm_CellValidating_Msg);
                    txtBox.Focus();
                }
            }
        }

        private int GetPrecision()
        {
            // Only a period step strictly between 0 and 1 overrides the default; a step of 0 or 2
            // keeps 4, and the length limit never affects precision.
            int precision = 4;

            if (lzgLimit_Period != null && lzgLimit_Period.Step < 1 && lzgLimit_Period.Step > 0)
                precision = Utils.GetDoublePrecision(lzgLimit_Period.Step);

            return precision;
        }

        private void txtBxSignalPeriodInSeconds_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
                throw new ArgumentNullException("textBox");

            // Any character other than a digit, minus, dot or comma removes the last character, on
            // the assumption it was just typed at the end. Each change to Text raises this handler
            // again.
            if (Regex.IsMatch(textBox.Text, @"[^0-9-.,]"))
            {
                textBox.Text = textBox.Text.Remove(textBox.Text.Length - 1);
                textBox.SelectionStart = textBox.Text.Length;
            }

            // The pattern matches comma, dot or asterisk; a second match drops the last character
            // in the same way, so "1.5." becomes "1.5".
            MatchCollection matchDot = new Regex("([,.*])").Matches(textBox.Text);
            if (matchDot.Count > 1)
            {
                textBox.Text = textBox.Text.Remove(textBox.Text.Length - 1);
                textBox.SelectionStart = textBox.Text.Length;
            }
        }
    }
}
