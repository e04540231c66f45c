/*
 * Lets the user enter a voltage and a current in two numeric fields and exposes them as floats.
 * Assigning Term replaces the fields' ranges and labels with entries from the terminal's LZG limit
 * list when those entries exist. CorrectionButton exposes the entry button so that outside code
 * can attach its own Click handler, because this form wires none. Term should be assigned after
 * construction, since its setter writes into controls that InitializeComponent creates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.UUtils;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    ///   Форма калибровки измерителей
    /// </summary>
    public class MeasurerCorrectionForm : Form
    {
        #region Поля

        /// <summary>
        ///   Устройство
        /// </summary>
        private Terminal term;

        private Label label1;
        private Label lblVoltage;
        private Label lblCurent;
        protected Button btnEnterCorrection;
        private NumericUpDown udVoltage;
        private NumericUpDown udCurent;

        private IContainer components = null;

        #endregion

        public MeasurerCorrectionForm()
        {
            InitializeComponent();
        }

        #region Свойства

        /// <summary>
        ///   Кнопка ввода корректировочных коэфф.
        /// </summary>
        public Button CorrectionButton
        {
            get
            {
                return btnEnterCorrection;
            }
        }

        /// <summary>
        ///   Напряжение
        /// </summary>
        public float Voltage
        {
            get
            {
                return (float) udVoltage.Value;
            }
        }

        /// <summary>
        ///   Ток
        /// </summary>
        public float Curent
        {
            get
            {
                return (float) udCurent.Value;
            }
        }

        /// <summary>
        ///   Устройство
        /// </summary>
        public Terminal Term
        {
            get
            {
                return term;
            }
            set
            {
                // The terminal is stored even when it is null or has no limit list. In those cases
                // the fields keep the ranges set in InitializeComponent.
                term = value;
                if (term != null && term.Config91 != null && term.Config91.LZGConfig != null &&
                    term.Config91.LZGConfig.LimitsList != null)
                {
                    // The `as` cast yields null when the entry is not an LzgLimitRange. That field
                    // is then skipped and keeps its current range and label.
                    var limitVol = term.Config91.LZGConfig.LimitsList["Mod_LF_Meas_HF_out_voltage"] as LzgLimitRange;
                    var limitCur = term.Config91.LZGConfig.LimitsList["Mod_LF_Meas_HF_out_current"] as LzgLimitRange;

                    if (limitVol != null)
                    {
                        // Minimum is set before Maximum because NumericUpDown raises Maximum to
                        // meet a larger Minimum. For example, Min 100 with Max 200 first lifts
                        // Maximum from 99.99 to 100 and then sets it to 200. The reverse order
                        // would lower Minimum instead.
                        udVoltage.Minimum = (decimal) limitVol.Min;
                        udVoltage.Maximum = (decimal) limitVol.Max;
                        lblVoltage.Text = limitVol.Name;
                    }
                    if (limitCur != null)
                    {
                        udCurent.Minimum = (decimal) limitCur.Min;
                        udCurent.Maximum = (decimal) limitCur.Max;
                        lblCurent.Text = limitCur.Name;
                    }
                }
            }
        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// Both fields share this handler. If the text is cleared, it is refilled from Value, so
        /// the box shows the last accepted number rather than a blank. e.Cancel is never set, so
        /// focus can always leave.
        /// </summary>
        private void udVoltage_Validating(object sender, CancelEventArgs e)
        {
            var thisudControl = (NumericUpDown) sender;
            if (thisudControl.Text.Trim() == string.Empty)
                thisudControl.Text = thisudControl.Value.ToString();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the decimal constructors the last int holds the scale in bits 16 to 23. 131072 is
        /// scale 2, giving an increment of 0.01 and a maximum of 99.99. 196608 is scale 3, giving
        /// 0.001 and 0.999.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MeasurerCorrectionForm));
            label1 = new Label();
            lblVoltage = new Label();
            lblCurent = new Label();
            btnEnterCorrection = new Button();
            udVoltage = new NumericUpDown();
            udCurent = new NumericUpDown();
            ((ISupportInitialize) udVoltage).BeginInit();
            ((ISupportInitialize) udCurent).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // lblVoltage
            // 
            resources.ApplyResources(lblVoltage, "lblVoltage");
            lblVoltage.Name = "lblVoltage";
            // 
            // lblCurent
            // 
            resources.ApplyResources(lblCurent, "lblCurent");
            lblCurent.Name = "lblCurent";
            // 
            // btnEnterCorrection
            // 
            resources.ApplyResources(btnEnterCorrection, "btnEnterCorrection");
            btnEnterCorrection.Name = "btnEnterCorrection";
            btnEnterCorrection.UseVisualStyleBackColor = true;
            // 
            // udVoltage
            // 
            resources.ApplyResources(udVoltage, "udVoltage");
            udVoltage.DecimalPlaces = 2;
            udVoltage.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            udVoltage.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
            udVoltage.Name = "udVoltage";
            udVoltage.Validating += udVoltage_Validating;
            udVoltage.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // udCurent
            // 
            resources.ApplyResources(udCurent, "udCurent");
            udCurent.DecimalPlaces = 3;
            udCurent.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            udCurent.Maximum = new decimal(new int[] { 999, 0, 0, 196608 });
            udCurent.Name = "udCurent";
            udCurent.Validating += udVoltage_Validating;
            udCurent.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // MeasurerCorrectionForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(udCurent);
            Controls.Add(udVoltage);
            Controls.Add(btnEnterCorrection);
            Controls.Add(lblCurent);
            Controls.Add(lblVoltage);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MeasurerCorrectionForm";
            ((ISupportInitialize) udVoltage).EndInit();
            ((ISupportInitialize) udCurent).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
