/*
 * Shows a modal dialog that adds one telemetry chain group, holding a single chain, to a
 * configuration. Execute fills the block list with the config's blocks of type MeasuringUpdate and
 * shows the dialog. Only when the result is OK does it wrap SaveConfig in a named command, which
 * goes through CommandManager when one is set and runs directly otherwise. Picking a block refills
 * the input list from that block's inputs. The OK button checks the name, block, input and name
 * length before it lets the dialog close.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    public partial class CreateTelemetryChain : Form
    {
        public CreateTelemetryChain()
        {
            InitializeComponent();
        }

        public CzgCommandManager CommandManager { get; set; }

        private void ExecuteCommand(string commandName, Action doAction)
        {
            var command = new CzgCommand(commandName, doAction);

            // With no CommandManager, the command runs immediately and no manager sees it.
            if (CommandManager != null)
                CommandManager.Execute(command);
            else
                command.Execute();
        }

        private void LoadConfig(CzgConfig2 config)
        {
            comboBoxBlocks.DataSource = config.BlockList.GetBlocksOfType(LzgBlockType2.MeasuringUpdate).ToList();
            comboBoxBlocks.DisplayMember = "Name";
        }

        private void SaveConfig(CzgConfig2 czgConfig)
        {
            CzgChainsList2 chainList = czgConfig.ChainList;
            // The result is cast with as, so it must really be a CzgTelemetryChainGroup or the
            // Name assignment below throws.
            var chainGroup = chainList.AddChainGroup(CzgChainType2.Telemetry, CzgChainMode.Type1) as CzgTelemetryChainGroup;
            chainGroup.Name = textBoxName.Text;
            CzgTelemetryChain chain = chainGroup.AddChain();
            // If the selected item is not a CzgVirtualAnalogInput, null is stored as the chain's
            // input.
            chain.VAnalogInput = comboBoxInput.SelectedItem as CzgVirtualAnalogInput;
        }

        public bool Execute(CzgConfig2 czgConfig)
        {
            if (czgConfig == null)
                throw new ArgumentNullException("czgConfig");

            this.LoadConfig(czgConfig);
            // Cancel, the Esc key or closing the window returns false and leaves the config
            // unchanged.
            if (ShowDialog() == DialogResult.OK)
            {
                this.ExecuteCommand(Resources.CreateTelemetryChain_TelemetryChainCreating, () => this.SaveConfig(czgConfig)); 
                return true;
            }

            return false;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Trimming first means a name of only spaces is rejected as well.
            if (string.IsNullOrEmpty(this.textBoxName.Text.Trim()))
            {
                Common.Common.ShowError(Resources.CreateTelemetryChain_buttonOk_Click_Задайте_имя_цепи_);
                textBoxName.Focus();
                return;
            }

            if (this.comboBoxBlocks.SelectedIndex < 0)
            {
                Common.Common.ShowError(Resources.CreateTelemetryChain_buttonOk_Click_Не_выбран_блок_);
                this.comboBoxBlocks.Focus();
                return;
            }

            if (this.comboBoxInput.SelectedIndex < 0)
            {
                Common.Common.ShowError(Resources.CreateTelemetryChain_buttonOk_Click_Не_выбран_вход_блока_);
                this.comboBoxInput.Focus();
                return;
            }

            // For example, with a maximum of 32, a 31-character name passes (31 + 1 = 32) and a
            // 32-character name fails; the message reports 31 as the limit.
            if (textBoxName.Text.Length + 1 > Settings.Default.MaxSignalDesignationLength)
            {
                Common.Common.ShowError(string.Format(Resources.ChainsView2_SumLengthsParametersNameAndPhaseExceedsMaxCharacters, 
                    Resources.ChainsView2_ChainsView2_Название_цепи, 
                    Resources.ChainsView2_ChainsView2_Название_фазы_цепи,
                    Settings.Default.MaxSignalDesignationLength - 1));
                textBoxName.Focus();
                return;
            }

            // Only this path sets DialogResult, which closes the modal dialog. Every failed check
            // returns and leaves the dialog open.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// If the selection is not a CzgVirtualAnalogInputBlock, the input list gets a null source
        /// and is cleared, so OK then stops at the input check.
        /// </summary>
        private void comboBoxBlocks_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBoxInput.DataSource = (comboBoxBlocks.SelectedItem as CzgVirtualAnalogInputBlock)?.Inputs.ToList();
            comboBoxInput.DisplayMember = "Name";
        }
    }
}
