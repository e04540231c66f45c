/*
 * Edits a sensor block's network settings through a user control: current and voltage scale
 * factors, Ethernet ports mode, MAC address and SMV identifier. Assigning SensorBlock copies the
 * block's stored parameters into the controls while initBlock is set, so the change handlers
 * ignore those programmatic updates. After that, each user edit whose value differs from the
 * stored one becomes a command. The command's action rebuilds a complete parameter object from all
 * controls and assigns it to the block. Commands run through CommandsLog when one is set and
 * execute directly otherwise.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;
using Melrevio.UUtils;

namespace Melrevio.CZGForms.Controls
{
    public partial class NetworkSensorBlock : UserControl
    {
        public CzgSensorBlockSMV2 SensorBlock
        {
            get { return _sensorBlock; }
            set
            {
                // The flag must be raised before the controls are filled and cleared after.
                // Without it, each assignment in OnSensorBlockChanged would fire a handler and
                // issue a command.
                initBlock = true;
                _sensorBlock = value;
                OnSensorBlockChanged();
                initBlock = false;
            }
        }

        public CzgCommandManager CommandsLog { get; set; }

        private CzgSensorBlockSMV2 _sensorBlock;

        private void OnSensorBlockChanged()
        {
            // A null block leaves the controls showing whatever they held before.
            if (_sensorBlock == null) return;
            var networkSensorBlockParams = _sensorBlock.NetworkSensorBlockParams;
            // Each value must lie within the NumericUpDown's Minimum and Maximum, or the
            // assignment throws.
            numericCurrentScaleFactror.Value = networkSensorBlockParams.CurrentScaleFactor;
            numericVoltageScaleFactror.Value = networkSensorBlockParams.VoltageScaleFactor;
            // Modes are stored 1-based while combo indices start at 0: mode 1 selects index 0, and
            // mode 3 selects index 2.
            comboBoxEthernetPortsMode.SelectedIndex = networkSensorBlockParams.EthernetPortsMode - 1;
            textBoxMacAdress.Text = networkSensorBlockParams.MAC_Adress;
            textBoxSMV_ID.Text = networkSensorBlockParams.SMV_ID;
        }

        /// <summary>
        /// While true, every change handler returns without issuing a command.
        /// </summary>
        public bool initBlock = false;

        public NetworkSensorBlock()
        {
            InitializeComponent();
        }

        private void ExecuteCommand(ICzgCommand czgCommand)
        {
            if (CommandsLog != null)
                this.CommandsLog.Execute(czgCommand);
            else
                czgCommand.Execute();
        }

        private void numericCurrentScaleFactror_ValueChanged(object sender, EventArgs e)
        {
            // Returns without a command when no block is attached, when the control already
            // matches the stored value, or while the block is being loaded.
            if (_sensorBlock == null || (decimal) _sensorBlock.NetworkSensorBlockParams.CurrentScaleFactor == numericCurrentScaleFactror.Value ||
                initBlock) return;

            ExecuteCommand(new CzgCommand(Resources.NetworkSensorBlock_numericCurrentScaleFactror_ValueChanged_Изменение_токового_множителя)
            {
                Action = () =>
                         {
                             // Every field is read from the controls, so the new object also
                             // carries the current state of the other four controls, not just the
                             // changed factor.
                             _sensorBlock.NetworkSensorBlockParams = GetNetworkSensorBlockParams();
                         }
            });
        }

        private void numericVoltageScaleFactror_ValueChanged(object sender, EventArgs e)
        {
            if (_sensorBlock == null || (decimal) _sensorBlock.NetworkSensorBlockParams.VoltageScaleFactor == numericVoltageScaleFactror.Value ||
                initBlock) return;

            ExecuteCommand(new CzgCommand(Resources.NetworkSensorBlock_numericVoltageScaleFactror_ValueChanged_Изменение_множителя_напряжения)
            {
                Action =
                    () =>
                    {
                        _sensorBlock.NetworkSensorBlockParams = GetNetworkSensorBlockParams();
                    }
            });
        }

        private void comboBoxEthernetPortsMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The comparison is done in stored 1-based terms, so index 1 matches mode 2.
            if (_sensorBlock == null || _sensorBlock.NetworkSensorBlockParams.EthernetPortsMode == comboBoxEthernetPortsMode.SelectedIndex + 1 ||
                initBlock) return;

            ExecuteCommand(new CzgCommand(Resources.NetworkSensorBlock_comboBoxEthernetPortsMode_SelectedIndexChanged_Изменение_режима)
            {
                Action = () =>
                         {
                             _sensorBlock.NetworkSensorBlockParams = GetNetworkSensorBlockParams();
                         }
            });
        }

        private void textBoxMacAdress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            uint temp;
            // Accepts exactly 12 characters that each parse as a single hex digit. For example,
            // "0123456789AB" passes, while "01-23-45-67-89-AB" fails on its length of 17, because
            // separators are not allowed.
            if (textBoxMacAdress.Text.Count() != 12 ||
                !(textBoxMacAdress.Text.ToList().All(x => uint.TryParse(x.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier, null, out temp))))
            {
                MessageBox.Show(Resources.NetworkSensorBlock_textBoxMacAdress_Validating_Значение_должно_состоять_из_12_символов_в_HEX_формате,
                                Resources.NetworkSensorBlock_textBoxMacAdress_Validating_Неверное_значение,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                // Cancelling keeps focus in the text box until the text passes the check.
                e.Cancel = true;
            }
        }

        private void textBoxMacAdress_TextChanged(object sender, EventArgs e)
        {
            // TextChanged fires for each edit, so a command is issued per keystroke, before
            // Validating checks the format.
            if (_sensorBlock == null || _sensorBlock.NetworkSensorBlockParams.MAC_Adress == textBoxMacAdress.Text || initBlock)
                return;
            
            ExecuteCommand(new CzgCommand(Resources.NetworkSensorBlock_textBoxMacAdress_TextChanged_Изменение_MAC_адреса)
            {
                Action = () =>
                         {
                             _sensorBlock.NetworkSensorBlockParams = GetNetworkSensorBlockParams();
                         }
            });
        }

        private void textBoxSMV_ID_TextChanged(object sender, EventArgs e)
        {
            if (_sensorBlock == null || _sensorBlock.NetworkSensorBlockParams.SMV_ID.Equals(textBoxSMV_ID.Text) || initBlock)
                return;
            
            ExecuteCommand(new CzgCommand(Resources.NetworkSensorBlock_textBoxSMV_ID_TextChanged_Изменение_идентификатора)
            {
                Action = () =>
                         {
                             _sensorBlock.NetworkSensorBlockParams = GetNetworkSensorBlockParams();
                         }
            });
        }

        private NetworkSensorBlockParams GetNetworkSensorBlockParams()
        {
            // The decimal-to-int casts drop any fraction, and both designer Maximum values fit in
            // an int. An unselected combo (index -1) yields mode 0.
            return new NetworkSensorBlockParams()
                   {
                       CurrentScaleFactor = (int) numericCurrentScaleFactror.Value,
                       VoltageScaleFactor = (int) numericVoltageScaleFactror.Value,
                       EthernetPortsMode = comboBoxEthernetPortsMode.SelectedIndex + 1,
                       MAC_Adress = textBoxMacAdress.Text,
                       SMV_ID = textBoxSMV_ID.Text
                   };
        }
    }
}
