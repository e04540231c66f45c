using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.ARM.Forms2
{
    /// <summary>
    /// Picks the chains AnalogueMeasuresForm2 lists: the E3 counterpart of SelectVectorsForm, on the
    /// chains of a CzgConfig2. The checked rows are the selection.
    /// </summary>
    public class SelectVectorsForm2 : Form
    {
        private readonly ListView listViewVectors = new ListView
        {
            Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, GridLines = true
        };

        private CzgConfig2 _czgConfig;

        public SelectVectorsForm2()
        {
            listViewVectors.Columns.Add("№", 40);
            listViewVectors.Columns.Add("Name", 260);
            var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var panelControl = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            panelControl.Controls.Add(buttonOK);
            panelControl.Controls.Add(buttonCancel);
            Controls.Add(listViewVectors);
            Controls.Add(panelControl);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Width = 340;
            Height = 400;
        }

        /// <summary>
        /// If false, only the chains marked Visible are listed; set it before czgConfig.
        /// </summary>
        public bool AllVisibility { get; set; }

        /// <summary>
        /// The configuration whose chains fill the list; setting it rebuilds every row, all checked.
        /// </summary>
        public CzgConfig2 czgConfig
        {
            get { return _czgConfig; }
            set
            {
                _czgConfig = value;
                listViewVectors.Items.Clear();
                if (_czgConfig == null)
                    return;
                foreach (CzgChain2 chain in _czgConfig.ChainList)
                {
                    if (!chain.Visible && !AllVisibility)
                        continue;
                    ListViewItem item = listViewVectors.Items.Add((chain.Index + 1) + ".");
                    item.SubItems.Add(chain.ChainGroup.Name + " " + chain.Name_Param.Value);
                    item.Checked = true;
                    item.Tag = chain;
                }
            }
        }

        /// <summary>
        /// The checked chains; setting it checks exactly the rows of the given chains.
        /// </summary>
        public List<CzgChain2> CheckedVectors
        {
            get
            {
                var ret = new List<CzgChain2>();
                foreach (ListViewItem item in listViewVectors.Items)
                    if (item.Checked)
                        ret.Add(item.Tag as CzgChain2);
                return ret;
            }
            set
            {
                if (value == null)
                    return;
                foreach (ListViewItem item in listViewVectors.Items)
                    item.Checked = value.Contains(item.Tag as CzgChain2);
            }
        }

        /// <summary>
        /// True when every row is checked (an empty list counts as all checked).
        /// </summary>
        public bool AllChecked
        {
            get
            {
                foreach (ListViewItem item in listViewVectors.Items)
                    if (!item.Checked)
                        return false;
                return true;
            }
        }
    }
}
