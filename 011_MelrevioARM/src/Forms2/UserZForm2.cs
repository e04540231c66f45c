using System;
using System.Windows.Forms;
using Melrevio.ARMForms.User;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;

namespace Melrevio.ARM.Forms2
{
    /// <summary>
    /// Adds, edits or deletes a user impedance Z = U/I on the hodograph: the E3 counterpart of UserZForm,
    /// on the chains of a CzgConfig2. VectorI and VectorU are chain indexes (positions in ChainList),
    /// as HodographForm2 reads them; -1 means none is chosen.
    /// </summary>
    public class UserZForm2 : Form
    {
        private readonly TextBox textBoxName = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox comboBoxUs = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox comboBoxIs = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Panel panelWork = new Panel { Dock = DockStyle.Fill };

        public UserZForm2()
        {
            // Style appends the mode word to this caption, so Style has to be set after
            // construction.
            Text = "Z";
            panelWork.Controls.Add(comboBoxIs);
            panelWork.Controls.Add(new Label { Text = "I", Dock = DockStyle.Top, Height = 16 });
            panelWork.Controls.Add(comboBoxUs);
            panelWork.Controls.Add(new Label { Text = "U", Dock = DockStyle.Top, Height = 16 });
            panelWork.Controls.Add(textBoxName);
            var buttonOK = new Button { Text = "OK", Dock = DockStyle.Right };
            buttonOK.Click += buttonOK_Click;
            // Cancel closes through its own DialogResult. OK has none and closes only when
            // buttonOK_Click sets DialogResult after its checks pass.
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var panelControl = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            panelControl.Controls.Add(buttonOK);
            panelControl.Controls.Add(buttonCancel);
            Controls.Add(panelWork);
            Controls.Add(panelControl);
            // Enter runs buttonOK_Click with its checks, and Esc acts as Cancel.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Width = 300;
            Height = 190;
        }

        private FormStyle m_Style;
        public FormStyle Style
        {
            get { return m_Style; }
            set
            {
                m_Style = value;
                // Any other FormStyle leaves the caption unchanged and the fields enabled.
                switch (m_Style)
                {
                    case FormStyle.AddUserZDialog:
                        Text += Properties.Resources.Adding;
                        break;
                    case FormStyle.ModUserZDialog:
                        Text += Properties.Resources.Editing;
                        break;
                    case FormStyle.DelUserZDialog:
                        Text += Properties.Resources.Deleting;
                        break;
                }
                // Deleting shows the fields but they cannot be edited.
                panelWork.Enabled = (m_Style != FormStyle.DelUserZDialog);
            }
        }

        private CzgConfig2 m_czgConfig;
        /// <summary>
        /// Fills the voltage and current lists from the configuration's chains.
        /// </summary>
        public CzgConfig2 czgConfig
        {
            get { return m_czgConfig; }
            set
            {
                // Reassigning the same configuration keeps the lists and their selections.
                // Assigning null stores it but leaves the previous items in both lists.
                if (m_czgConfig == value) return;
                m_czgConfig = value;
                if (m_czgConfig == null) return;
                comboBoxIs.Items.Clear();
                comboBoxUs.Items.Clear();
                // Items follow ChainList order. Chains of any other SensorInputType appear in
                // neither list.
                foreach (CzgChain2 chain in m_czgConfig.ChainList)
                {
                    switch (chain.SensorInputType)
                    {
                        case SensorInputType.Voltage:
                            comboBoxUs.Items.Add(new ChainItem(chain));
                            break;
                        case SensorInputType.Current:
                            comboBoxIs.Items.Add(new ChainItem(chain));
                            break;
                    }
                }
            }
        }

        public string ZName
        {
            // Trim makes a name of only spaces read as empty, and buttonOK_Click rejects an empty
            // name.
            get { return textBoxName.Text.Trim(); }
            set { textBoxName.Text = value; }
        }

        public int VectorI
        {
            get { return GetIndex(comboBoxIs); }
            set { SetIndex(comboBoxIs, value); }
        }

        public int VectorU
        {
            get { return GetIndex(comboBoxUs); }
            set { SetIndex(comboBoxUs, value); }
        }

        private static int GetIndex(ComboBox comboBox)
        {
            var item = comboBox.SelectedItem as ChainItem;
            // Example: a selected chain with Index 4, shown as "5. ...", returns 4. No selection
            // returns -1.
            return item == null ? -1 : item.Chain.Index;
        }

        // A chain index that is not in the list leaves the current selection unchanged.
        private static void SetIndex(ComboBox comboBox, int index)
        {
            // Takes the first item whose chain Index matches. A value of -1 matches nothing, so it
            // also leaves the selection as it is.
            for (int i = 0; i < comboBox.Items.Count; i++)
                if (((ChainItem)comboBox.Items[i]).Chain.Index == index)
                {
                    comboBox.SelectedIndex = i;
                    return;
                }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The dialog closes only with a non-blank name and both vectors chosen.
            if (ZName == string.Empty)
            {
                Melrevio.Common.Common.ShowInfo(Properties.Resources.UserZForm2_buttonOK_Click_Data_not_enought_);
                textBoxName.Focus();
                return;
            }
            // The checks run in the order name, U, I, and focus goes to the first field that is
            // missing.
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

        private class ChainItem
        {
            public readonly CzgChain2 Chain;
            public ChainItem(CzgChain2 chain) { Chain = chain; }
            /// <summary>
            /// The zero-based Index is shown as a one-based number, followed by the chain group
            /// name and the chain's Name_Param value.
            /// </summary>
            public override string ToString() { return (Chain.Index + 1) + ". " + Chain.ChainGroup.Name + " " + Chain.Name_Param.Value; }
        }
    }
}
