/*
 * Dialog that edits the network parameters of one sensor block. The constructor loads the current
 * and voltage scale factors, Ethernet ports mode, MAC address and ID into the controls. Each
 * change handler writes straight back into the block, so edits take effect immediately without a
 * separate save step.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.UUtils;

namespace Melrevio.ARMForms.Forms2
{
	[ToolboxItem(false)]
	public partial class NetworkBlockView : Form
	{
		private readonly CzgSensorBlockSMV2 sensorBlock2;
		public NetworkBlockView(CzgSensorBlockSMV2 block)
		{
			// The block must be stored before InitializeForm runs, because setting control values
			// there fires the change handlers that write into it.
			sensorBlock2 = block;
			InitializeComponent();
			InitializeForm(sensorBlock2);
		}

		private void InitializeForm(CzgSensorBlockSMV2 czgSensorBlock2)
		{
			// NumericUpDown throws if a scale factor lies outside its range of 0 to 999999999.
			numericCurrent.Value = (decimal)czgSensorBlock2.NetworkSensorBlockParams.CurrentScaleFactor;
			numericVoltage.Value = (decimal)czgSensorBlock2.NetworkSensorBlockParams.VoltageScaleFactor;
			// The mode is stored one-based and the combo index is zero-based, so mode 1 selects
			// the first item.
			comboBoxMode.SelectedIndex = czgSensorBlock2.NetworkSensorBlockParams.EthernetPortsMode - 1;
			textBoxMacAdress.Text = czgSensorBlock2.NetworkSensorBlockParams.MAC_Adress;
			textBoxID.Text = czgSensorBlock2.NetworkSensorBlockParams.SMV_ID;
		}

		private void numericCurrent_ValueChanged(object sender, EventArgs e)
		{
			// Casting to int drops any fractional part of the control value.
			sensorBlock2.NetworkSensorBlockParams.CurrentScaleFactor = (int)numericCurrent.Value;
		}

		private void numericVoltage_ValueChanged(object sender, EventArgs e)
		{
			sensorBlock2.NetworkSensorBlockParams.VoltageScaleFactor = (int)numericVoltage.Value;
		}

		private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			sensorBlock2.NetworkSensorBlockParams.EthernetPortsMode = comboBoxMode.SelectedIndex + 1 ;
		}

		private void textBoxMacAdress_Validating(object sender, CancelEventArgs e)
		{
			uint value;
			// Accepts exactly 12 characters, each a single hex digit, with no separators; anything
			// else shows the message, and Cancel keeps focus in the box.
			if (textBoxMacAdress.Text.ToList().Count() != 12 || !textBoxMacAdress.Text.ToList().All(x => uint.TryParse(x.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier, null, out value)))
			{
				MessageBox.Show(Properties.Resources.NetworkBlockView_textBoxMacAdress_Validating_Значение_должно_состоять_из_12_символов_в_HEX_формате, Properties.Resources.NetworkBlockView_textBoxMacAdress_Validating_Неверное_значение, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				e.Cancel = true;
			}
		}

		private void textBoxMacAdress_TextChanged(object sender, EventArgs e)
		{
			// Runs on every keystroke, so the block receives the text before Validating has
			// checked it.
			sensorBlock2.NetworkSensorBlockParams.MAC_Adress = textBoxMacAdress.Text;
		}

		private void textBoxID_TextChanged(object sender, EventArgs e)
		{
			sensorBlock2.NetworkSensorBlockParams.SMV_ID = textBoxID.Text;
		}
	}
}
