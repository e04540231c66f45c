/*
 * A dialog that collects a name, one voltage vector and one current vector from a CZGConfig, in
 * Add, Edit or Delete mode. czgConfig must be assigned before VectorU and VectorI, because their
 * setters can only select items already loaded into the combo boxes. OK closes with
 * DialogResult.OK only when all three are filled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMForms.User;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.Common;

namespace Melrevio.ARM.Forms
{
	public partial class UserZForm : Form
	{
		public UserZForm()
		{
			InitializeComponent();
		}

		private FormStyle m_Style;
		public FormStyle Style
		{
			get { return m_Style; }
			set
			{
				// Appends the mode suffix to the current caption. Delete disables the inputs, yet
				// OK still requires them, so they must be preset.
				m_Style = value;
				switch (m_Style)
				{
					case FormStyle.Add:
                        Text += Properties.Resources.Adding;
						break;
					case FormStyle.Edit:
                        Text += Properties.Resources.Editing;
						break;
					case FormStyle.Delete:
                        Text += Properties.Resources.Deleting;
						break;
				}
				panelWork.Enabled = (m_Style != FormStyle.Delete);
			}
		}

		private CZGConfig m_czgConfig;
		public CZGConfig czgConfig
		{
			get { return m_czgConfig; }
			set
			{
				// A config that is the same or null leaves the lists untouched. Otherwise, average
				// vectors are skipped, the rest are split by measurand type, and other types are
				// dropped.
				if (m_czgConfig == value) return;
				m_czgConfig = value;
				if (m_czgConfig == null) return;
				comboBoxIs.Items.Clear();
				comboBoxUs.Items.Clear();
                foreach (CZGVector vector in m_czgConfig.VectorList.Where(t => !(t is CZGAverageVector)))
				{
					var type = vector.MeasurandType;
					switch (type)
					{
						case VectorMeasurandType.Voltage:
							comboBoxUs.Items.Add(vector);
							break;
						case VectorMeasurandType.Current:
							comboBoxIs.Items.Add(vector);
							break;
					}
				}
			}
		}


		public string ZName
		{
			get { return textBoxName.Text.Trim(); }
			set { textBoxName.Text = value; }
		}

		public CZGVector VectorI
		{
			get
			{
				if (comboBoxIs.SelectedIndex >= 0)
					return comboBoxIs.Items[comboBoxIs.SelectedIndex] as CZGVector;
				return null;
			}
			set
			{
				// Compares with == against the listed items; a value that is not listed, null
				// included, leaves the selection unchanged.
				for (int i = 0; i < comboBoxIs.Items.Count; i++)
					if (comboBoxIs.Items[i] == value)
					{
						comboBoxIs.SelectedIndex = i;
						return;
					}
			}
		}

		public CZGVector VectorU
		{
			get
			{
				if (comboBoxUs.SelectedIndex >= 0)
					return comboBoxUs.Items[comboBoxUs.SelectedIndex] as CZGVector;
				return null;
			}
			set
			{
				for (int i = 0; i < comboBoxUs.Items.Count; i++)
					if (comboBoxUs.Items[i] == value)
					{
						comboBoxUs.SelectedIndex = i;
						return;
					}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Checks the name, then voltage, then current, and focuses the first field that is
			// missing.
			if (textBoxName.Text.Trim() == string.Empty)
			{
                Melrevio.Common.Common.ShowInfo(Properties.Resources.UserZForm2_buttonOK_Click_Data_not_enought_);
				textBoxName.Focus();
				return;
			}
			if (comboBoxUs.SelectedIndex < 0)
			{
                Melrevio.Common.Common.ShowInfo(Properties.Resources.UserZForm2_buttonOK_Click_Data_not_enought_);
				comboBoxUs.Focus();
				return;
			}
			if (comboBoxIs.SelectedIndex < 0)
			{
                Melrevio.Common.Common.ShowInfo(Properties.Resources.UserZForm2_buttonOK_Click_Data_not_enought_);
				comboBoxIs.Focus();
				return;
			}
			DialogResult = DialogResult.OK;
		}

	}
}
