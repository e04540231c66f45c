/*
 * Modal dialog that lets the user pick one parameter from SetupItems and edit its value with the
 * control matching its type: a text box for integers, a check box for booleans, or a drop-down for
 * lists. The caller fills SetupItems before showing; the combo box is populated on Shown and
 * selecting the first item sets up the editor. On closing, the edited value and the chosen item's
 * Index are placed in ReturnValue and ReturnIndex for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
    public partial class GroupSetup : Form
    {
        
        public List<BaseSetupItemType> SetupItems { get; set; }
        
        public object ReturnValue { get; set; }

        public int ReturnIndex { get;  set; }

        public GroupSetup()
        {
            InitializeComponent();
            SetupItems = new List<BaseSetupItemType>();
        }

        /// <summary>
        /// Hides all three editors first, then shows only the one for the selected item's type and
        /// loads its default; for a list the first value is preselected.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelText.Visible = textBoxValue.Visible = labelBool.Visible = checkBoxValue.Visible = labelList.Visible = comboBoxValue.Visible = false;

            var itmInt = comboBoxParameter.SelectedItem as SetupItemTypeInt;
            if (itmInt != null)
            {
                labelText.Visible = textBoxValue.Visible = true;
                textBoxValue.Text = itmInt.DefaultValue.ToString();
            }
            else
            {
                var itmBool = comboBoxParameter.SelectedItem as SetupItemType<bool>;

                if (itmBool != null)
                {
                    labelBool.Visible = checkBoxValue.Visible = true;
                    checkBoxValue.Checked = itmBool.DefaultValue;
                }
                else
                {
                    var itmList = comboBoxParameter.SelectedItem as SetupItemTypeList;
                    if (itmList != null)
                    {
                        labelList.Visible = comboBoxValue.Visible = true;
                        comboBoxValue.Items.Clear();
                        comboBoxValue.Items.AddRange(itmList.Values.ToArray());
                        comboBoxValue.SelectedItem = itmList.Values.FirstOrDefault();
                    }
                }
            }

            // Refits the height to the preferred size after the visibility changes, keeping the
            // width.
            Size = new System.Drawing.Size(Size.Width, PreferredSize.Height);
        }

        /// <summary>
        /// Items are loaded here rather than in the constructor so that SetupItems assigned after
        /// construction is picked up; setting SelectedItem raises the selection handler that
        /// prepares the editor.
        /// </summary>
        private void GroupSetup_Shown(object sender, EventArgs e)
        {
            comboBoxParameter.Items.Clear();
            comboBoxParameter.Items.AddRange(SetupItems.ToArray());
            if (SetupItems.Any())
                comboBoxParameter.SelectedItem = SetupItems.FirstOrDefault();
        }


        /// <summary>
        /// Runs for OK and Cancel alike. On OK, a non-numeric or out-of-range number shows an error and
        /// cancels the close. The range check is inclusive.
        /// </summary>
        private void GroupSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            var itmInt = comboBoxParameter.SelectedItem as SetupItemTypeInt;
            if (itmInt != null)
            {
                int val = 0;
                if ((!int.TryParse(textBoxValue.Text, out val) || val < itmInt.MinValue || val > itmInt.MaxValue) && DialogResult == DialogResult.OK)
                {
                    Common.Common.ShowError(Properties.Resources.ValueMustBeInRange, itmInt.MinValue, itmInt.MaxValue);
                    e.Cancel = true;
                }
                // These are written whether or not the close is cancelled and whatever the result,
                // so they are meaningful only when DialogResult is OK; a failed parse leaves 0.
                ReturnValue = val;
                ReturnIndex = itmInt.Index;
            }
            else
            {
                var itmBool = comboBoxParameter.SelectedItem as SetupItemType<bool>;
                if (itmBool != null)
                {
                    ReturnValue = checkBoxValue.Checked;
                    ReturnIndex = itmBool.Index;
                }
                else
                {
                    var itmList = comboBoxParameter.SelectedItem as SetupItemTypeList;
                    if (itmList != null)
                    {
                        // May be null if the list item had no values.
                        ReturnValue = comboBoxValue.SelectedItem;
                        ReturnIndex = itmList.Index;
                    }
                }
            }
        }

        /// <summary>
        /// FormClosing validates only when the result is OK, and the button itself is configured
        /// with Cancel, so this assignment is what marks an accepted dialog.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
