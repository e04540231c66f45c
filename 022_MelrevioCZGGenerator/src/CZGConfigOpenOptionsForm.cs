/*
 * A modal dialog that gathers the options for opening a configuration: its language, whether to
 * load the companion file, an optional conversion to a newer config type and version, and the LZG
 * file to use. The caller sets HostApplicationType and IsConvertToFullCzgFormatMode, then calls
 * Execute. Execute fills in the current type and versions, builds the list of conversion targets
 * and shows the dialog. After OK, the caller reads TargetConfigType, TargetCoreVersion,
 * TargetAdvVersion, IsLoadDzg, ConfigLanguage and LzgFilePath. Property setters copy their values
 * into the read-only text boxes, and changing the target type rebuilds the target version list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.Common;

namespace Melrevio.CZGGenerator
{
    public partial class CZGConfigOpenOptionsForm : Form
    {
        public HostApplicationType HostApplicationType { get; set; }
        /// <summary>
        /// The setter copies the path into the read-only box and moves the caret to the end, so the
        /// file name at the tail of a long path stays in view.
        /// </summary>
        public String LzgFilePath
        {
            get { return _lzgFilePath; }
            set
            {
                _lzgFilePath = value;

                textBoxLzgPath.Text = _lzgFilePath;
                textBoxLzgPath.Select(textBoxLzgPath.Text.Length, 0);
            }
        }
        private String _lzgFilePath;
        /// <summary>
        /// Created once in the constructor over the "LZG" folder next to the executable, and used
        /// to pick the newest LZG file for an adv version and language.
        /// </summary>
        private LZGFilesCollectionManager _lzgManager;

        /// <summary>
        /// The setter selects the matching combo item through SelectedValue, which works because
        /// ValueMember is "Language". After OK, Execute overwrites this value from SelectedIndex.
        /// </summary>
        public CzgConfigLanguage ConfigLanguage
        {
            get { return _configLanguage; }
            set
            {
                _configLanguage = value;              
                cmbBxCZGConfigLanguage.SelectedValue = _configLanguage;
            }
        }
        private CzgConfigLanguage _configLanguage = CzgConfigLanguage.Russian;

        public CzgConfigType CurrentConfigType
        {
            get { return _currentConfigType; }
            set
            {
                _currentConfigType = value;

                txtBxCurrentCzgConfigType.Text = CzgConfigTypeManager.GetCZGConfigTypeTitle(_currentConfigType);
            }
        }
        private CzgConfigType _currentConfigType;
        public CZGVersion CurrentCzgVersion { get; set; }
        public CZGVersion CurrentVersion
        {
            get { return _currentVersion; }
            set
            {
                _currentVersion = value;
                textBoxCurrentVer.Text = value.ToString();
            }
        }
        private CZGVersion _currentVersion;
        /// <summary>
        /// The setter also derives CurrentVersion. For target types ordered below
        /// v06_Cf_Target_FreqIndependent, it is the adv version itself; otherwise, it is the core
        /// version mapped from _currentConfigType. Because of this, CurrentConfigType must be set
        /// before this property, as Execute does.
        /// </summary>
        public CZGVersion CurrentAdvVersion
        {
            get { return _currentAdvVersion; }
            set
            {
                _currentAdvVersion = value;
                CurrentVersion = TargetConfigType < CzgConfigType.v06_Cf_Target_FreqIndependent
                    ? _currentAdvVersion : CZGVersionsRegistry.GetCoreVersionByAdv(_currentConfigType, _currentAdvVersion);
            }
        }
        private CZGVersion _currentAdvVersion;

        /// <summary>
        /// While conversion is checked, the type is parsed back from the selected title in the
        /// target type combo; otherwise it is the current type.
        /// </summary>
        public CzgConfigType TargetConfigType
        {
            get
            {
                return chkBxConvertCzgConfig.Checked ? GetConvertTargetCzgConfigType() : CurrentConfigType;
            }
        }

        /// <summary>
        /// The version combo holds core versions for types from v06_Cf_Target_FreqIndependent
        /// upward and adv versions for older types, so for older types the selection is mapped to a
        /// core version. When conversion is off or nothing is selected, CurrentVersion is returned.
        /// </summary>
        public CZGVersion TargetCoreVersion
        {
            get
            {
                return chkBxConvertCzgConfig.Checked && comboBoxTargetCore.SelectedItem != null
                    ? TargetConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent
                    ? (CZGVersion)comboBoxTargetCore.SelectedItem
                    : CZGVersionsRegistry.GetCoreVersionByAdv(TargetConfigType, (CZGVersion)comboBoxTargetCore.SelectedItem)
                    : CurrentVersion;
            }
        }

        /// <summary>
        /// This mirrors TargetCoreVersion: core selections are mapped to adv versions, and the
        /// fallback is CurrentAdvVersion.
        /// </summary>
        public CZGVersion TargetAdvVersion
        {
            get
            {
                return chkBxConvertCzgConfig.Checked && comboBoxTargetCore.SelectedItem != null
                    ? TargetConfigType < CzgConfigType.v06_Cf_Target_FreqIndependent
                    ? (CZGVersion)comboBoxTargetCore.SelectedItem
                    : CZGVersionsRegistry.GetAdvVersionByCore(TargetConfigType, (CZGVersion)comboBoxTargetCore.SelectedItem)
                    : CurrentAdvVersion;
            }
        }

        public bool IsLoadDzg
        {
            get { return chkBxLoadDZG.Checked; }
        }

        /// <summary>
        /// When true, Execute hides the whole conversion group.
        /// </summary>
        public bool IsConvertToFullCzgFormatMode = false;

        public CZGConfigOpenOptionsForm()
        {
            InitializeComponent();

            MaximizeBox = false;
            MinimizeBox = false;

            // ValueMember and DisplayMember name properties of CzgConfigLanguageListBoxItem and
            // are set before DataSource. The list holds every language except None.
            cmbBxCZGConfigLanguage.ValueMember = "Language";
            cmbBxCZGConfigLanguage.DisplayMember = "Title";
            cmbBxCZGConfigLanguage.DataSource = Enum.GetValues(typeof(CzgConfigLanguage))
                                                    .Cast<CzgConfigLanguage>()
                                                    .Where(lang => lang != CzgConfigLanguage.None)
                                                    .Select(lang => new CzgConfigLanguageListBoxItem(lang))
                                                    .ToList();

            _lzgManager = new LZGFilesCollectionManager(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LZG"));
            // At this point, conversion is off and no versions are set yet. Execute recomputes the
            // path once the real versions are known.
            LzgFilePath = _lzgManager.GetLatestLzgFilePathByAdv(TargetAdvVersion, ConfigLanguage);
        }

        private String _fileName;

        /// <summary>
        /// Returns true only when the dialog closes with OK. The current type, adv version and
        /// language come from the opened file, and czgVersion is only stored.
        /// </summary>
        public Boolean Execute(string fileName, bool dzgFileExists, CzgConfigLanguage configLang, CzgConfigType configType,  CZGVersion advVersion, Boolean useInterfaceLang, CZGVersion czgVersion)
        {
            CurrentConfigType = configType;
            CurrentAdvVersion = advVersion;
            CurrentCzgVersion = czgVersion;

            // The load option can be ticked only when the companion file exists, and it starts
            // unticked on every call.
            chkBxLoadDZG.Enabled = dzgFileExists;
            chkBxLoadDZG.Checked = false;

            // Conversion is usable only for the GENERATOR and CONFIGURATOR_3 hosts, and it is
            // hidden entirely in full-format mode.
            groupBox1.Enabled = HostApplicationType == HostApplicationType.GENERATOR || HostApplicationType == HostApplicationType.CONFIGURATOR_3;
            groupBox1.Visible = !IsConvertToFullCzgFormatMode;

            ConfigLanguage = configLang;

            _fileName = fileName;

            // None has no entry in the combo, so it falls back to Russian.
            if (ConfigLanguage == CzgConfigLanguage.None) ConfigLanguage = CzgConfigLanguage.Russian;

            cmbBxTargetCZGConfigType.Items.Clear();
            // A type is offered only if it is reachable by conversion and has an adv version
            // strictly newer than the current one. With versions 5, 4, 3 and a current version of
            // 4, TakeWhile keeps [5] and the type is listed; with a current version of 5, the list
            // is empty and the type is skipped.
            foreach (CzgConfigType item in CZGVersionsRegistry.SupportedConfigTypes.Where(ct => CZGConfigConverter.CrossConfigTypeConversionAllowed(CurrentConfigType, ct)))
            {
                var lastAdv = CZGVersionsRegistry.GetAdvVersionsFor(item)
                    .OrderByDescending(item1 => item1)
                    .TakeWhile(item1 => item1 > CurrentAdvVersion)
                    .ToList();

                if (lastAdv.Any()) cmbBxTargetCZGConfigType.Items.Add(CzgConfigTypeManager.GetCZGConfigTypeTitle(item));
            }

            if (cmbBxTargetCZGConfigType.Items.Count > 0)
            {
                chkBxConvertCzgConfig.Enabled = true;
                cmbBxTargetCZGConfigType.SelectedIndex = 0;
            }
            else chkBxConvertCzgConfig.Enabled = false;
            // Conversion starts unticked, so Target* values equal the current ones unless the user
            // opts in.
            chkBxConvertCzgConfig.Checked = false;

            // The language is locked when the interface language is used.
            cmbBxCZGConfigLanguage.Enabled = !useInterfaceLang;

            // Rebuilt explicitly so the version list matches the target type even when selecting
            // index 0 raised no change event or nothing was listed.
            UpdateTargetAdvList();
            // Conversion is off here, so TargetAdvVersion is CurrentAdvVersion.
            LzgFilePath = _lzgManager.GetLatestLzgFilePathByAdv(TargetAdvVersion, ConfigLanguage);

            if (ShowDialog() == DialogResult.OK)
            {
                // The language is taken from the item position: index 1 is English, 2 is Spanish,
                // and anything else is Russian.
                switch (cmbBxCZGConfigLanguage.SelectedIndex)
                {
                    case 1: ConfigLanguage = CzgConfigLanguage.English; break;
                    case 2: ConfigLanguage = CzgConfigLanguage.Spanish;break;
                    default: ConfigLanguage = CzgConfigLanguage.Russian; break;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the version combo with the versions of the selected target type that are newer
        /// than CurrentVersion, newest first, and preselects the newest. Adv versions are used
        /// below v06_Cf_Target_FreqIndependent and core versions from it upward. When the title
        /// lookup yields (CzgConfigType)(-1), the combo is left empty, SelectedItem becomes null,
        /// and the Target* properties fall back to the current values.
        /// </summary>
        private void UpdateTargetAdvList()
        {
            var advs = new List<CZGVersion>();

            var config = GetConvertTargetCzgConfigType();
            if (config != (CzgConfigType)(-1))
            {
            advs.AddRange(config < CzgConfigType.v06_Cf_Target_FreqIndependent
                ? CZGVersionsRegistry.GetAdvVersionsFor(config)
                      .OrderByDescending(item => item)
                      .TakeWhile(item => item > CurrentVersion)
                : CZGVersionsRegistry.GetCoreVersonsFor(config)
                    .OrderByDescending(item => item)
                    .TakeWhile(item => item > CurrentVersion)
            );
            }
            comboBoxTargetCore.Items.Clear();
            comboBoxTargetCore.Items.AddRange(advs.Select(item => (Object)item).ToArray());
            comboBoxTargetCore.SelectedItem = advs.FirstOrDefault();
        }

        private CzgConfigType GetConvertTargetCzgConfigType()
        {
            return CzgConfigTypeManager.GetCzgConfigTypeFromTitle(cmbBxTargetCZGConfigType.Text);
        }

        private void chkBxConvertCZGConfigToLastVersion_CheckedChanged(object sender, EventArgs e)
        {
            panelTargetAdv.Visible = chkBxConvertCzgConfig.Checked;
        }

        /// <summary>
        /// Execute resets the checkbox to false, which raises no CheckedChanged event if it was
        /// already false, so the panel visibility is synced here.
        /// </summary>
        void CZGConfigOpenOptionsForm_Shown(object sender, EventArgs e)
        {
            panelTargetAdv.Visible = chkBxConvertCzgConfig.Checked;
            Focus();
        }

        void cmbBxTargetCZGConfigType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTargetAdvList();
        }

        /// <summary>
        /// The chosen LZG file is accepted only if its adv version equals CurrentAdvVersion. On a
        /// mismatch, the SOFTWARE_COMMISSION host shows an error and returns before focusing OK.
        /// Other hosts show a warning, and in both cases the previous path is kept.
        /// </summary>
        private void btnChangeLZGPath_Click(object sender, EventArgs e)
        {
            var openDlg = new OpenFileDialog
            {
                Filter = Properties.Resources.CZGConfigOpenOptionsForm_btnChangeLZGPath_Click_Files_LZG___lzg
            };
            openDlg.InitialDirectory = Path.GetDirectoryName(LzgFilePath);
            openDlg.FileName = Path.GetFileName(LzgFilePath); 

            openDlg.AddExtension = true;
            if (openDlg.ShowDialog() != DialogResult.OK) return;

            CZGVersion advVersion;

            advVersion = LZGConfig.ExtractVersionsFromLzgFile(openDlg.FileName).AdvVersion;

            if (advVersion != CurrentAdvVersion)
            {
                if (HostApplicationType == HostApplicationType.SOFTWARE_COMMISSION)
                {
                    Melrevio.Common.Common.ShowError(string.Format(Melrevio.CZGGenerator.Properties.Resources.
                        MainForm_ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseError, _fileName, Melrevio.CZGGenerator.Properties.Resources.IncompatibleVersionOfLZGFile));
                    return;                   
                }
                else
                    Melrevio.Common.Common.ShowWarning(Melrevio.CZGGenerator.Properties.Resources.IncompatibleVersionOfLZGFile);
            }
            else
            {
                LzgFilePath = openDlg.FileName;
            }
            btnOK.Focus();
        }

        /// <summary>
        /// KeyPreview is true, so the form sees these keys before the focused control. Setting
        /// DialogResult closes the modal dialog, which lets Enter accept even while a combo has
        /// focus.
        /// </summary>
        private void CZGConfigOpenOptionsForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
                case Keys.Return:
                    DialogResult = DialogResult.OK;
                    break;
            }
        }


        /// <summary>
        /// A binding item for the language combo. Title is looked up on every read, and the
        /// FieldName constants match the member names bound in the constructor.
        /// </summary>
        class CzgConfigLanguageListBoxItem
        {
            public const String FieldName_Language = "Language";
            public const String FieldName_Title = "Title";
            public CzgConfigLanguage Language { get; private set; }
            public String Title { get { return CzgConfigLanguageManager.GetLanguageTitle(Language); } }
            public CzgConfigLanguageListBoxItem(CzgConfigLanguage lang)
            {
                Language = lang;
            }
        }

        /// <summary>
        /// Looks for a file named Features.LzgFileName in the folder of the configuration being
        /// opened. It applies the same adv version check as btnChangeLZGPath_Click, and shows an
        /// error naming the file when it is absent.
        /// </summary>
        private void btnChangeLZGFileDirectory_Click(object sender, EventArgs e)
        {
            String lzgPathInDir = Path.Combine(Path.GetDirectoryName(_fileName), Features.LzgFileName);
            if (File.Exists(lzgPathInDir))
            {
                var advVersion = LZGConfig.ExtractVersionsFromLzgFile(lzgPathInDir).AdvVersion;
                if (advVersion != CurrentAdvVersion)
                {
                    if (HostApplicationType == HostApplicationType.SOFTWARE_COMMISSION)
                    {
                        Melrevio.Common.Common.ShowError(string.Format(Melrevio.CZGGenerator.Properties.Resources.
                            MainForm_ExecuteOpenDocumentCommand_ConfigurationWasNotOpenedBecauseError, _fileName, Melrevio.CZGGenerator.Properties.Resources.IncompatibleVersionOfLZGFile));
                    }
                    else
                        Melrevio.Common.Common.ShowWarning(Melrevio.CZGGenerator.Properties.Resources.IncompatibleVersionOfLZGFile);
                }
                else LzgFilePath = lzgPathInDir;
            }
            else
            {
                Melrevio.Common.Common.ShowError(string.Format(Melrevio.CZGGenerator.Properties.Resources.MainFormChangeLZGFileDirectoryError, Path.GetFileName(lzgPathInDir)));
            }
        }

        /// <summary>
        /// A click copies the path to the clipboard, then highlights the box and shows a tooltip
        /// for about one second.
        /// </summary>
        private void textBoxLzgPath_MouseClick(object sender, MouseEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null) return;
            Clipboard.SetText(textBox.Text);
            var originalBackColor = textBox.BackColor;
            var originalForeColor = textBox.ForeColor;
            var toolTip = new ToolTip();

            toolTip.Show(Properties.Resources.Copied, textBox, textBox.Width, textBox.Height - 20, 1000);
            textBox.BackColor = Color.LightSkyBlue;
            textBox.ForeColor = Color.Blue;

            // This timer is a Windows Forms timer, so Tick runs on the UI thread. It restores the
            // colours saved before highlighting, stops itself, and disposes of both the tooltip
            // and itself.
            var timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += (s, args) =>
            {
                textBox.BackColor = originalBackColor;
                textBox.ForeColor = originalForeColor;
                timer.Stop();
                toolTip.Dispose();
                timer.Dispose();
            };
            timer.Start(); 
        }
        
    }
}
