/*
 * Shows a dialog for choosing two chains to add, subtract or combine into a computed chain. The
 * constructor loads the ANALOG, COMMON and Telemetry chain groups and chains from the config, then
 * fills both combo boxes. The phases check box switches the boxes between whole groups and
 * individual chains; UpdateView rebuilds both lists and their selections. The selection handlers
 * keep ChainGroup1/2 and Chain1/2 in step. On closing with OK, ValidateData checks the pair and
 * keeps the dialog open when a rule fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    public partial class AddSubChainsForm : Form
    {
        /// <summary>
        /// Analog input count read once in the constructor and compared with MaxAnalogInputCount
        /// when deciding whether Add is enabled.
        /// </summary>
        private int _currentAnalogInputCount;
        private CzgConfig2 _czgConfig2;
        /// <summary>
        /// Filtered lists whose positions match the combo box items, so a SelectedIndex maps
        /// straight back to a group or chain.
        /// </summary>
        private readonly List<CzgChainGroup> _chainGroups = new List<CzgChainGroup>();
        private readonly List<CzgChain2> _chains = new List<CzgChain2>();

        public CzgChainGroup ChainGroup1 { get; private set; }
        public CzgChainGroup ChainGroup2 { get; private set; }
        public CzgChain2 Chain1 { get; private set; }
        public CzgChain2 Chain2 { get; private set; }
        /// <summary>
        /// Write-only; it sets the operator sign, prompt and window title, and hides the phases
        /// option for AddEnableMatrixInputs.
        /// </summary>
        public ChainFunctionType ChainFunction
        {
            set
            {
                checkBoxPhases.Visible = (value != ChainFunctionType.AddEnableMatrixInputs);
                switch (value)
                {
                    case ChainFunctionType.Add:
                        operationSignLabel.Text = "+";
                        label2.Text = Resources.AddSubChainsForm_ChainFunction_Выберите_складываемые_цепи_;
                        Text = Resources.AddSubChainsForm_ChainFunction_Сложение_цепей;
                        break;
                    case ChainFunctionType.Sub:
                        operationSignLabel.Text = "-";
                        label2.Text = Resources.AddSubChainsForm_ChainFunction_Выберите_вычитаемые_цепи_;
                        Text = Resources.AddSubChainsForm_ChainFunction_Вычитание_цепей;
                        break;
                    case ChainFunctionType.AddEnableMatrixInputs:
                        operationSignLabel.Text = "+";
                        label2.Text = Resources.AddSubChainsForm_ChainFunction_SelectChains;
                        Text = Resources.AddSubChainsForm_ChainFunction_AddEnableMatrixInputs;
                        break;
                }
            }
        }
        /// <summary>
        /// When true, the combo boxes list single chains and each ChainGroup follows the group of
        /// the chosen chain.
        /// </summary>
        public bool IsPhaseOperation { get { return checkBoxPhases.Checked; } }

        private AddSubChainsForm()
        { 
            // Controls must exist before the public constructor calls UpdateView and
            // UpdateBtnAddEnabled.
            InitializeComponent(); 
        }
        public AddSubChainsForm(CzgConfig2 czgConfig, CzgChainGroup chainGroup1, CzgChainGroup chainGroup2, bool isAddEnableMatrixInputs = false)
            : this()
        {
            // Throws if the config or either group is null.
            if (czgConfig == null || chainGroup1 == null || chainGroup2 == null) throw new ArgumentNullException("czgConfig");

            _czgConfig2 = czgConfig;
            LoadCzgConfig(czgConfig);

            ChainGroup1 = chainGroup1;
            ChainGroup2 = chainGroup2;
            Chain1 = ChainGroup1.Chains.FirstOrDefault();
            Chain2 = ChainGroup2.Chains.FirstOrDefault();
            // _czgConfig2 and this count must be set before UpdateBtnAddEnabled, which reads both.
            _currentAnalogInputCount = _czgConfig2.ChainList.GetCurrentAnalogInputCount();

            UpdateBtnAddEnabled();
            UpdateView();
        }

        private void LoadCzgConfig(CzgConfig2 czgConfig)
        {
            // Clearing first keeps a reload from duplicating entries.
            _chainGroups.Clear();
            _chainGroups.AddRange(czgConfig.ChainList.ChainGroups
                .Where(item => item.ChainType == CzgChainType2.ANALOG || item.ChainType == CzgChainType2.COMMON || item.ChainType == CzgChainType2.Telemetry));

            _chains.Clear();
            _chains.AddRange(czgConfig.ChainList
                .Where(item => item.ChainGroup.ChainType == CzgChainType2.ANALOG || item.ChainGroup.ChainType == CzgChainType2.COMMON || item.ChainGroup.ChainType == CzgChainType2.Telemetry)
                .ToArray());
        }

        /// <summary>
        /// Returns the message of the first failed rule, or null when the pair can be combined.
        /// </summary>
        private string ValidateData()
        {
            if (ChainGroup1 == null || ChainGroup2 == null)
            {
                return Resources.AddSubChainsForm_ValidateData_Вычисляемая_цепь_не_может_быть_создана__заданы_не_все_цепи_;
            }
            if (ChainGroup1.SensorInputType != ChainGroup2.SensorInputType)
            {
                return Resources.AddSubChainsForm_ValidateData_Вычисляемая_цепь_не_может_быть_создана__заданные_цепи_имеют_различные_типы_датчиков_;
            }
            // Phase mode picks single chains, so unequal chain counts are allowed only there.
            if (ChainGroup1.Chains.Count != ChainGroup2.Chains.Count && !IsPhaseOperation)
            {
                return Resources.AddSubChainsForm_ValidateData_Вычисляемая_цепь_не_может_быть_создана__заданные_цепи_имеют_различное_количество_фаз_;
            }
            if (ChainGroup1.ChainMode != ChainGroup2.ChainMode)
            {
                return Resources.AddSubChainsForm_ValidateData_Вычисляемая_цепь_не_может_быть_создана__цепи_имеют_различные_типы_;
            }
            // A Telemetry group paired with an AC analog group is rejected in either order.
            if ((ChainGroup1.ChainType == CzgChainType2.Telemetry && ChainGroup2.ChainType == CzgChainType2.ANALOG && ChainGroup2.SensorInputMode == InputSensorMode.AC) ||
                (ChainGroup2.ChainType == CzgChainType2.Telemetry && ChainGroup1.ChainType == CzgChainType2.ANALOG && ChainGroup1.SensorInputMode == InputSensorMode.AC))
            { 
                return Resources.AddSubChainsForm_ValidateData_TelemetryAnalogAC;
            }
            return null; // ok
        }

        private void UpdateView()
        {
            if (checkBoxPhases.Checked)
            {
                // Each item is labelled with the one-based index, e.g. index 4 shows as "5: name".
                var source = _chains.Select(item => string.Format("{0}: {1}", item.Index + 1, item.FullName));
                // Each box gets its own list, so the two boxes do not share one binding position
                // and can select different items.
                cmbBxChain1.DataSource = source.ToList();
                cmbBxChain2.DataSource = source.ToList();

                // Preselects the first chain of each current group; a chain not in _chains gives
                // -1, which leaves the box with no selection.
                cmbBxChain1.SelectedIndex = _chains.IndexOf(ChainGroup1.Chains.FirstOrDefault());
                cmbBxChain2.SelectedIndex = _chains.IndexOf(ChainGroup2.Chains.FirstOrDefault());
                // The handlers listen to SelectionChangeCommitted, which setting SelectedIndex in
                // code does not raise, so Chain1/Chain2 are read back here.
                Chain1 = _chains.ItemAtOrDefault(cmbBxChain1.SelectedIndex);
                Chain2 = _chains.ItemAtOrDefault(cmbBxChain2.SelectedIndex);
            }
            else
            {
                var source = _chainGroups.Select(item => item.Name);
                cmbBxChain1.DataSource = source.ToList();
                cmbBxChain2.DataSource = source.ToList();

                cmbBxChain1.SelectedIndex = _chainGroups.IndexOf(ChainGroup1);
                cmbBxChain2.SelectedIndex = _chainGroups.IndexOf(ChainGroup2);
                Chain1 = ChainGroup1.Maybe(x => x.Chains.FirstOrDefault());
                Chain2 = ChainGroup2.Maybe(x => x.Chains.FirstOrDefault());
            }
        }

        #region event handlers
        private void cmbBxChain1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkBoxPhases.Checked)
            {
                Chain1 = _chains.ItemAtOrDefault(cmbBxChain1.SelectedIndex);
                // The group follows the chosen chain so that ValidateData compares the groups of
                // the picked chains.
                ChainGroup1 = Chain1.Maybe(x => x.ChainGroup);
            }
            else
            {
                ChainGroup1 = _chainGroups.ItemAtOrDefault(cmbBxChain1.SelectedIndex);
                // Only group mode needs this, because phase mode always enables Add.
                UpdateBtnAddEnabled();
            }
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkBoxPhases.Checked)
            {
                Chain2 = _chains.ItemAtOrDefault(cmbBxChain2.SelectedIndex);
                ChainGroup2 = Chain2.Maybe(x => x.ChainGroup);
            }
            else
            {
                ChainGroup2 = _chainGroups.ItemAtOrDefault(cmbBxChain2.SelectedIndex);
                UpdateBtnAddEnabled();
            }
        }

        private void AddSubChainsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close is validated, so Cancel always closes.
            if (DialogResult != DialogResult.OK) return;

            var strError = ValidateData();
            if (strError.IsNotEmpty())
            {
                MessageBox.Show(strError, Resources.AddSubChainsForm_AddSubChainsForm_FormClosing_Создание_цепи,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling the close keeps the dialog open so the user can change the selection.
                e.Cancel = true;
            }
        }

        private void checkBoxPhases_CheckedChanged(object sender, EventArgs e)
        {
            // The Add state is set first because it does not depend on the list rebuilt by
            // UpdateView.
            UpdateBtnAddEnabled();
            UpdateView();
        }

        private void UpdateBtnAddEnabled()
        {
            // In group mode, each group must fit beside the inputs already used: with 10 used and
            // a maximum of 16, a group of 3 chains gives 13 and is allowed, but a group of 7 gives
            // 17 and disables Add.
            if (checkBoxPhases.Checked) btnAdd.Enabled = true;
            else btnAdd.Enabled = ( (ChainGroup1.Chains.Count + _currentAnalogInputCount <= _czgConfig2.ChainList.MaxAnalogInputCount)
                 && !(ChainGroup2.Chains.Count + _currentAnalogInputCount > _czgConfig2.ChainList.MaxAnalogInputCount) );
        }
        #endregion
        public enum ChainFunctionType { Add, Sub, AddEnableMatrixInputs }
    }
}
