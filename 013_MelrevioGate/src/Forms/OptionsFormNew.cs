/*
 * Shows the application's common settings in a modal two-tab dialog and writes them back. Controls
 * are filled from settings.CommonSettingsObj when the form is shown. Values are copied back and
 * saved only when the form closes with DialogResult.OK, which OKbutton_Click sets after a port
 * conflict check; any other close only calls DeclineChanges on the oscillogram parameters. Reset
 * fills the controls from CommonSettings.GetInstance() without writing to settings. Oscillogram
 * folder and log detail settings are edited in child dialogs that are given the same settings
 * objects.
 */
using System;
using System.Windows.Forms;

using System.ComponentModel;

using Melrevio.Common;
using Melrevio.UUtils;


namespace Melrevio.Gate.Forms
{
    /// <summary>
    /// Every editable control mirrors a field of settings.CommonSettingsObj; layout and all event
    /// wiring are set up in InitializeComponent.
    /// </summary>
    public class OptionsFormNew : System.Windows.Forms.Form
    {
        /// <summary>
        /// Caller-supplied settings: read in OptionsFormNew_Shown, written and saved in
        /// OptionsFormNew_FormClosed, and handed to both child dialogs.
        /// </summary>
        private readonly Settings settings;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.CheckBox checkBoxAutorun;
        private System.Windows.Forms.GroupBox groupBoxLog;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxSize;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox comboBoxLanguage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numericUpDownAnswerPort;
        private System.Windows.Forms.NumericUpDown numericUpDownListenPort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxConn;
        private System.Windows.Forms.NumericUpDown numericUpDownTCPPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxExitOnClose;
        private System.Windows.Forms.Button Cancelbutton;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkBoxLogEnable;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonOscillFolderSettings;
        private System.Windows.Forms.Label labelOscillFolder;
        private System.Windows.Forms.Label labelOsc;
        private System.Windows.Forms.CheckBox checkBoxAuthorizationDisabled;
        private System.Windows.Forms.Button buttonResetToDefault;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxEnableEventService;
        private System.Windows.Forms.NumericUpDown numUpDownEventsServicePort;
        private System.Windows.Forms.Label labelEventServicePort;
        private System.Windows.Forms.Label labelLogLevel;
        private System.Windows.Forms.Button buttonLogsDetailSettings;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The settings reference is stored before InitializeComponent, but controls are only
        /// filled in OptionsFormNew_Shown, so until then they hold designer values such as port 1
        /// and events port 7499.
        /// </summary>
        public OptionsFormNew(Settings _settings)
        {
            this.settings = _settings;
            InitializeComponent();
            
        }

        /// <summary>
        /// Runs on the Shown event, after layout is complete, and copies each stored value into its
        /// control.
        /// </summary>
        private void OptionsFormNew_Shown(object sender, EventArgs e)
        {           
            //Основные параметры
            checkBoxAutorun.Checked = settings.CommonSettingsObj.Autorun.Value;
            checkBoxExitOnClose.Checked = settings.CommonSettingsObj.ExitOnClose.Value;
            checkBoxLogEnable.Checked = settings.CommonSettingsObj.LogEnable.Value;
            numericUpDownMaxSize.Value = settings.CommonSettingsObj.MaxSize.Value;

            //Параметры подключения
            numericUpDownTCPPort.Value = Math.Max(Math.Min(settings.CommonSettingsObj.TCPPort.Value,
                numericUpDownTCPPort.Maximum), numericUpDownTCPPort.Minimum);

            //Параметры сервера сканера
            numericUpDownListenPort.Value = Math.Max(Math.Min(
                settings.CommonSettingsObj.RequestListenPort.Value, numericUpDownListenPort.Maximum), numericUpDownListenPort.Minimum);
            
            // All three port values are clamped into the control's Minimum..Maximum (1..65535)
            // before assignment, because NumericUpDown.Value throws when given a value outside
            // that range; a stored 70000 becomes 65535 and 0 becomes 1.
            numericUpDownAnswerPort.Value = Math.Max(Math.Min(
                settings.CommonSettingsObj.ResponsePort.Value, numericUpDownAnswerPort.Maximum), numericUpDownAnswerPort.Minimum);

            //Локализация
            comboBoxLanguage.Items.Clear();
            // The item order ru, en, es must match the SelectedIndex mapping in
            // OptionsFormNew_FormClosed; adding a language means changing both places.
            comboBoxLanguage.Items.Add(System.Globalization.CultureInfo.GetCultureInfo("ru").DisplayName);
            comboBoxLanguage.Items.Add(System.Globalization.CultureInfo.GetCultureInfo("en").DisplayName);
            comboBoxLanguage.Items.Add(System.Globalization.CultureInfo.GetCultureInfo("es").DisplayName);
            //По умолчанию
            comboBoxLanguage.SelectedItem = settings.CommonSettingsObj.Language.Value.DisplayName;

            //путь к папкам для осциллограмм
            var ierarchy = settings.CommonSettingsObj.OscillogrammFolderSettings.Ierarchy;
            // The label shows the path template for the current hierarchy, the same text
            // buttonOscillFolderSettings_Click sets after its dialog.
            labelOsc.Text = settings.CommonSettingsObj.OscillogrammFolderSettings.GetPathTemplate(ierarchy);
            numUpDownEventsServicePort.Value = settings.CommonSettingsObj.EventServicePort;
            checkBoxEnableEventService.Checked = settings.CommonSettingsObj.EventServiceEnable;
        }

        /// <summary>
        /// Any close other than OK (Cancel button, Escape through CancelButton, or the window's
        /// close box) only calls OscillParameters.DeclineChanges; the other fields keep their old
        /// values because nothing is copied back from the controls.
        /// </summary>
        private void OptionsFormNew_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                //если изменения были отклонены, откатим их
                settings.CommonSettingsObj.OscillParameters.DeclineChanges();
            }
            else
            {
                settings.CommonSettingsObj.Autorun.Value = checkBoxAutorun.Checked;
                settings.CommonSettingsObj.ExitOnClose.Value = checkBoxExitOnClose.Checked;
                settings.CommonSettingsObj.LogEnable.Value = checkBoxLogEnable.Checked;
                settings.CommonSettingsObj.MaxSize.Value = Convert.ToInt32(numericUpDownMaxSize.Value);

                settings.CommonSettingsObj.TCPPort.Value = Convert.ToInt32(numericUpDownTCPPort.Value);

                settings.CommonSettingsObj.RequestListenPort.Value = Convert.ToInt32(numericUpDownListenPort.Value);
                settings.CommonSettingsObj.ResponsePort.Value = Convert.ToInt32(numericUpDownAnswerPort.Value);

                //локализация
                System.Globalization.CultureInfo newCulture = comboBoxLanguage.SelectedIndex == 0 ?
                    System.Globalization.CultureInfo.GetCultureInfo("ru") : comboBoxLanguage.SelectedIndex == 1 ?
                    System.Globalization.CultureInfo.GetCultureInfo("en") : System.Globalization.CultureInfo.GetCultureInfo("es");

                // The ternary above maps index 0 to ru, 1 to en and anything else, including 2 or
                // -1 when nothing is selected, to es. The notice and SetLanguage run only when the
                // culture name changes, for example from "ru" to "en", and they run before
                // Language.Value is updated.
                if (settings.CommonSettingsObj.Language.Value.Name != newCulture.Name)
                {
                    Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_Main_OnLanguageChange);
                    Common.ResourceHelper.SetLanguage(newCulture.Name, true);
                }

                settings.CommonSettingsObj.Language.Value = newCulture;
                settings.CommonSettingsObj.AuthorizationDisable.Value = false;

                settings.CommonSettingsObj.EventServicePort.Value = (int)numUpDownEventsServicePort.Value;
                settings.CommonSettingsObj.EventServiceEnable.Value = checkBoxEnableEventService.Checked;

                // Save runs only on the OK branch, after every field has been assigned.
                settings.Save();

            }
        }

        /// <summary>
        /// The child dialog edits OscillogrammFolderSettings. On OK its Settings replace the object
        /// held in settings at once, before this form is confirmed, and the label is refreshed.
        /// </summary>
        private void buttonOscillFolderSettings_Click(object sender, EventArgs e)
        {
            // выбор пути к папкам для осциллограмм
            using (OscillFolderPropertiesForm oscillFolderSettingsForm = new OscillFolderPropertiesForm())
            {
                oscillFolderSettingsForm.Settings = settings.CommonSettingsObj.OscillogrammFolderSettings;
                if (oscillFolderSettingsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    settings.CommonSettingsObj.OscillogrammFolderSettings = oscillFolderSettingsForm.Settings;
                    var ierarchy = settings.CommonSettingsObj.OscillogrammFolderSettings.Ierarchy;
                    labelOsc.Text = settings.CommonSettingsObj.OscillogrammFolderSettings.GetPathTemplate(ierarchy);
                }
            }
        }

        /// <summary>
        /// The dialog stays open with an error when the listen port equals the answer port, or when
        /// the TCP port equals the events service port. For example, 5000 and 5000 show the error
        /// and leave DialogResult unset, so the form does not close and FormClosed does not run.
        /// Other pairs, such as TCP and listen, are not compared.
        /// </summary>
        private void OKbutton_Click(object sender, EventArgs e)
        {
            //проверка параметров сервера сканера
            if (numericUpDownListenPort.Value == numericUpDownAnswerPort.Value ||
                numericUpDownTCPPort.Value == numUpDownEventsServicePort.Value)

                Common.Common.ShowError(Melrevio.Gate.Properties.Resources.ServerScanerPortsMustBeDifferent);
            else
                DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Writes only to the controls. settings changes only if the user then presses OK, and
        /// Cancel still discards everything.
        /// </summary>
        private void buttonResetToDefault_Click(object sender, EventArgs e)
        {
            var commonSettings = CommonSettings.GetInstance();
            //Основные параметры            
            checkBoxAutorun.Checked = commonSettings.Autorun.Value;
            checkBoxExitOnClose.Checked = commonSettings.ExitOnClose.Value;
            checkBoxLogEnable.Checked = commonSettings.LogEnable.Value;
            numericUpDownMaxSize.Value = commonSettings.MaxSize.Value;

            //Параметры подключения
            numericUpDownTCPPort.Value = commonSettings.TCPPort.Value;

            //Параметры сервера сканера
            numericUpDownListenPort.Value = commonSettings.RequestListenPort.Value;
            numericUpDownAnswerPort.Value = commonSettings.ResponsePort.Value;

            //По умолчанию
            comboBoxLanguage.SelectedItem = (commonSettings.Language.Value.DisplayName);

            //путь к папкам для осциллограмм
            var ierarchy = settings.CommonSettingsObj.OscillogrammFolderSettings.Ierarchy;
            labelOsc.Text = commonSettings.OscillogrammFolderSettings.GetPathTemplate(ierarchy);

            checkBoxAuthorizationDisabled.Checked = commonSettings.AuthorizationDisable.Value;
            
            numUpDownEventsServicePort.Value = commonSettings.EventServicePort.Value;
            checkBoxEnableEventService.Checked = commonSettings.EventServiceEnable.Value;
        }

        /// <summary>
        /// Shared Validating handler for the TCP, listen and answer port controls. When the user
        /// clears the text, it restores the text from Value; for example, a blank field whose Value
        /// is 8080 shows 8080 again.
        /// </summary>
        private void numericUpDownTCPPort_Validating(object sender, CancelEventArgs e)
        {
            var updown = sender as NumericUpDown;
            if (updown != null && updown.Text.Trim() == string.Empty)
            {
                updown.Text = updown.Value.ToString();
            }
        }

        private void numericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            var numUpDown = sender as NumericUpDown;
            // Once Text has 5 or more characters, enough for 65535, every key except backspace (8)
            // is swallowed by setting KeyChar to 0. This also blocks typing over a selection in a
            // full field.
            if ((numUpDown != null) && (numUpDown.Text.Length >= 5) && (e.KeyChar != 8))
            { e.KeyChar = (char)0; }

        }

        /// <summary>
        /// Opens the log detail dialog modally on the same settings object; its DialogResult is not
        /// checked here.
        /// </summary>
        private void buttonLogsDetailSettings_Click(object sender, EventArgs e)
        {
            using (var logsDetailSettings = new LogsDetailSettingsForm(settings))
            {
                logsDetailSettings.ShowDialog();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing and it is not null; base.Dispose then
            // disposes the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsFormNew));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonResetToDefault = new System.Windows.Forms.Button();
            this.checkBoxAuthorizationDisabled = new System.Windows.Forms.CheckBox();
            this.checkBoxExitOnClose = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelOsc = new System.Windows.Forms.Label();
            this.buttonOscillFolderSettings = new System.Windows.Forms.Button();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.labelOscillFolder = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBoxLog = new System.Windows.Forms.GroupBox();
            this.labelLogLevel = new System.Windows.Forms.Label();
            this.buttonLogsDetailSettings = new System.Windows.Forms.Button();
            this.checkBoxLogEnable = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxSize = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxAutorun = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxEnableEventService = new System.Windows.Forms.CheckBox();
            this.numUpDownEventsServicePort = new System.Windows.Forms.NumericUpDown();
            this.labelEventServicePort = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDownAnswerPort = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownListenPort = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxConn = new System.Windows.Forms.GroupBox();
            this.numericUpDownTCPPort = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxSize)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownEventsServicePort)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnswerPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownListenPort)).BeginInit();
            this.groupBoxConn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCPPort)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.buttonResetToDefault);
            this.tabPage1.Controls.Add(this.checkBoxAuthorizationDisabled);
            this.tabPage1.Controls.Add(this.checkBoxExitOnClose);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBoxLog);
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Controls.Add(this.checkBoxAutorun);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // buttonResetToDefault
            // 
            resources.ApplyResources(this.buttonResetToDefault, "buttonResetToDefault");
            this.buttonResetToDefault.Name = "buttonResetToDefault";
            this.buttonResetToDefault.UseVisualStyleBackColor = true;
            this.buttonResetToDefault.Click += new System.EventHandler(this.buttonResetToDefault_Click);
            // 
            // checkBoxAuthorizationDisabled
            // 
            resources.ApplyResources(this.checkBoxAuthorizationDisabled, "checkBoxAuthorizationDisabled");
            this.checkBoxAuthorizationDisabled.Name = "checkBoxAuthorizationDisabled";
            this.checkBoxAuthorizationDisabled.UseVisualStyleBackColor = true;
            // 
            // checkBoxExitOnClose
            // 
            resources.ApplyResources(this.checkBoxExitOnClose, "checkBoxExitOnClose");
            this.checkBoxExitOnClose.Name = "checkBoxExitOnClose";
            this.checkBoxExitOnClose.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.labelOsc);
            this.groupBox3.Controls.Add(this.buttonOscillFolderSettings);
            this.groupBox3.Controls.Add(this.comboBoxLanguage);
            this.groupBox3.Controls.Add(this.labelOscillFolder);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // labelOsc
            // 
            resources.ApplyResources(this.labelOsc, "labelOsc");
            this.labelOsc.Name = "labelOsc";
            // 
            // buttonOscillFolderSettings
            // 
            resources.ApplyResources(this.buttonOscillFolderSettings, "buttonOscillFolderSettings");
            this.buttonOscillFolderSettings.Name = "buttonOscillFolderSettings";
            this.buttonOscillFolderSettings.UseVisualStyleBackColor = true;
            this.buttonOscillFolderSettings.Click += new System.EventHandler(this.buttonOscillFolderSettings_Click);
            // 
            // comboBoxLanguage
            // 
            resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            // 
            // labelOscillFolder
            //             
            resources.ApplyResources(this.labelOscillFolder, "labelOscillFolder");
            this.labelOscillFolder.Name = "labelOscillFolder";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // groupBoxLog
            // 
            resources.ApplyResources(this.groupBoxLog, "groupBoxLog");
            this.groupBoxLog.Controls.Add(this.labelLogLevel);
            this.groupBoxLog.Controls.Add(this.buttonLogsDetailSettings);
            this.groupBoxLog.Controls.Add(this.checkBoxLogEnable);
            this.groupBoxLog.Controls.Add(this.numericUpDownMaxSize);
            this.groupBoxLog.Controls.Add(this.label10);
            this.groupBoxLog.Name = "groupBoxLog";
            this.groupBoxLog.TabStop = false;
            // 
            // labelLogLevel
            // 
            resources.ApplyResources(this.labelLogLevel, "labelLogLevel");
            this.labelLogLevel.Name = "labelLogLevel";
            // 
            // buttonLogsDetailSettings
            // 
            resources.ApplyResources(this.buttonLogsDetailSettings, "buttonLogsDetailSettings");
            this.buttonLogsDetailSettings.Name = "buttonLogsDetailSettings";
            this.buttonLogsDetailSettings.UseVisualStyleBackColor = true;
            this.buttonLogsDetailSettings.Click += new System.EventHandler(this.buttonLogsDetailSettings_Click);
            // 
            // checkBoxLogEnable
            // 
            resources.ApplyResources(this.checkBoxLogEnable, "checkBoxLogEnable");
            this.checkBoxLogEnable.Name = "checkBoxLogEnable";
            this.checkBoxLogEnable.UseVisualStyleBackColor = true;
            //
            //numericUpDownMaxSize
            //
            resources.ApplyResources(this.numericUpDownMaxSize, "numericUpDownMaxSize");
            this.numericUpDownMaxSize.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.numericUpDownMaxSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownMaxSize.Name = "numericUpDownMaxSize";
            this.numericUpDownMaxSize.Value = new decimal(new int[] { 1, 0, 0, 0 });

            numericUpDownMaxSize.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;

            //
            //label10
            //
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.Silver;
            this.panel2.Name = "panel2";
            //
            // checkBoxAutorun
            // 
            resources.ApplyResources(this.checkBoxAutorun, "checkBoxAutorun");
            this.checkBoxAutorun.Name = "checkBoxAutorun";
            this.checkBoxAutorun.UseVisualStyleBackColor = true;
            //
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.groupBoxConn);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.checkBoxEnableEventService);
            this.groupBox2.Controls.Add(this.numUpDownEventsServicePort);
            this.groupBox2.Controls.Add(this.labelEventServicePort);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkBoxEnableEventService
            // 
            resources.ApplyResources(this.checkBoxEnableEventService, "checkBoxEnableEventService");
            this.checkBoxEnableEventService.Name = "checkBoxEnableEventService";
            this.checkBoxEnableEventService.UseVisualStyleBackColor = true;
            // 
            // numUpDownEventsServicePort
            //             
            resources.ApplyResources(this.numUpDownEventsServicePort, "numUpDownEventsServicePort");
            this.numUpDownEventsServicePort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numUpDownEventsServicePort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownEventsServicePort.Name = "numUpDownEventsServicePort";
            this.numUpDownEventsServicePort.Value = new decimal(new int[] {
            7499,
            0,
            0,
            0});
            numUpDownEventsServicePort.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // labelEventServicePort
            // 
            resources.ApplyResources(this.labelEventServicePort, "labelEventServicePort");
            this.labelEventServicePort.Name = "labelEventServicePort";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.numericUpDownAnswerPort);
            this.groupBox1.Controls.Add(this.numericUpDownListenPort);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // numericUpDownAnswerPort
            // 
            resources.ApplyResources(this.numericUpDownAnswerPort, "numericUpDownAnswerPort");
            this.numericUpDownAnswerPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownAnswerPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAnswerPort.Name = "numericUpDownAnswerPort";
            this.numericUpDownAnswerPort.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAnswerPort.KeyPress += new KeyPressEventHandler(this.numericUpDown_KeyPress);
            this.numericUpDownAnswerPort.Validating += new CancelEventHandler(this.numericUpDownTCPPort_Validating);                        
            numericUpDownAnswerPort.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            // 
            // numericUpDownListenPort
            // 
            resources.ApplyResources(this.numericUpDownListenPort, "numericUpDownListenPort");
            this.numericUpDownListenPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownListenPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownListenPort.Name = "numericUpDownListenPort";
            this.numericUpDownListenPort.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownListenPort.KeyPress += new KeyPressEventHandler(this.numericUpDown_KeyPress);
            this.numericUpDownListenPort.Validating += new CancelEventHandler(this.numericUpDownTCPPort_Validating);
            numericUpDownListenPort.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            //
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //  
            // groupBoxConn
            // 
            resources.ApplyResources(this.groupBoxConn, "groupBoxConn");
            this.groupBoxConn.Controls.Add(this.numericUpDownTCPPort);
            this.groupBoxConn.Controls.Add(this.label1);
            this.groupBoxConn.Name = "groupBoxConn";
            this.groupBoxConn.TabStop = false;
            // 
            // numericUpDownTCPPort
            // 
            resources.ApplyResources(this.numericUpDownTCPPort, "numericUpDownTCPPort");
            this.numericUpDownTCPPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownTCPPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTCPPort.Name = "numericUpDownTCPPort";
            this.numericUpDownTCPPort.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTCPPort.KeyPress += new KeyPressEventHandler(this.numericUpDown_KeyPress);
            this.numericUpDownTCPPort.Validating += new CancelEventHandler(this.numericUpDownTCPPort_Validating);
            numericUpDownTCPPort.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
            //
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // OKbutton
            // 
            resources.ApplyResources(this.OKbutton, "OKbutton");
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // Cancelbutton
            // 
            resources.ApplyResources(this.Cancelbutton, "Cancelbutton");
            this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            // 
            // OptionsFormNew
            // 
            this.AcceptButton = this.OKbutton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancelbutton;
            this.Controls.Add(this.Cancelbutton);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsFormNew";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OptionsFormNew_FormClosed);
            this.Shown += new System.EventHandler(this.OptionsFormNew_Shown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBoxLog.ResumeLayout(false);
            this.groupBoxLog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxSize)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownEventsServicePort)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAnswerPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownListenPort)).EndInit();
            this.groupBoxConn.ResumeLayout(false);
            this.groupBoxConn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCPPort)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion        

    }
}
