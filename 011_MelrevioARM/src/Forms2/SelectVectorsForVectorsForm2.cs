/*
 * Dialog that lists VectorData2 objects as rows with check boxes, lets the user edit each row's K
 * in place and returns the ticked rows. Vectors must be set before SelectedVectors, because that
 * setter can tick only rows that already exist. A K edit is written into the row's VectorData2
 * object as soon as the edit ends, before the dialog result is known.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph2;
using Melrevio.ARM.Properties;

namespace Melrevio.ARM.Forms2
{
    /// <summary>
    /// Picks the vectors VectorsForm2 draws: the E3 counterpart of SelectVectorsForVectorsForm, on
    /// VectorData2. A row shows a vector's K (editable, a whole number) and its name; the checked
    /// rows are the selection.
    /// </summary>
    public class SelectVectorsForVectorsForm2 : Form
    {
        private readonly ListView listViewVectors = new ListView
        {
            Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, LabelEdit = true, FullRowSelect = true
        };

        public SelectVectorsForVectorsForm2()
        {
            // In-place label editing works only on the first column, so K sits there.
            listViewVectors.Columns.Add("K", 60);
            listViewVectors.Columns.Add("Name", 240);
            listViewVectors.AfterLabelEdit += listViewVectors_AfterLabelEdit;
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

        private List<VectorData2> m_Vectors = new List<VectorData2>();

        /// <summary>
        /// Each row's Tag holds the VectorData2 it shows.
        /// </summary>
        public List<VectorData2> Vectors
        {
            get { return m_Vectors; }
            set
            {
                m_Vectors = value;
                listViewVectors.Items.Clear();
                if (m_Vectors == null)
                    return;
                foreach (VectorData2 vd in m_Vectors)
                {
                    // The item text holds K as a string; the name goes in the second column.
                    ListViewItem lvi = listViewVectors.Items.Add(vd.K.ToString());
                    lvi.SubItems.Add(vd.Name);
                    lvi.Tag = vd;
                }
            }
        }

        /// <summary>
        /// The checked rows; setting it ticks the rows of the given vectors (and clears none).
        /// </summary>
        public List<VectorData2> SelectedVectors
        {
            get
            {
                List<VectorData2> ret = new List<VectorData2>();
                // Rows come back in list order, not in the order they were ticked.
                foreach (ListViewItem item in listViewVectors.Items)
                    if (item.Checked)
                        ret.Add(item.Tag as VectorData2);
                return ret;
            }
            set
            {
                if (value == null)
                    return;
                // List.Contains matches by Equals, so a row is ticked when its Tag equals an entry
                // of the given list.
                foreach (ListViewItem item in listViewVectors.Items)
                    if (value.Contains(item.Tag as VectorData2))
                        item.Checked = true;
            }
        }

        private void listViewVectors_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // A null label means the edit ended with no change, so there is nothing to store.
            if (e.Label == null || e.Item < 0)
                return;
            int k;
            if (!int.TryParse(e.Label, out k))
            {
                Common.Common.ShowError(Resources.TheValueEnteredIsMalformedEnterAnInteger);
                // Cancelling the edit restores the previous text, so the row keeps showing the
                // stored K.
                e.CancelEdit = true;
                return;
            }
            VectorData2 vd = listViewVectors.Items[e.Item].Tag as VectorData2;
            // Only a whole number reaches the object; for example "12" sets K to 12.
            if (vd != null)
                vd.K = k;
        }
    }
}
