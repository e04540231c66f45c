/*
 * Shows a check-boxed, editable list of VectorData objects so the user can pick some of them and
 * change each one's K value in place. Assigning Vectors rebuilds the rows, one per entry, with K
 * in the first column, Name in the second and the object itself in Tag. SelectedVectors reads or
 * sets check marks through those rows, and editing a first-column label parses it as an integer
 * and writes it into the tagged object's K. Vectors must therefore be assigned before
 * SelectedVectors is set or any label is edited.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG;
using Melrevio.ARM.ARMGraph;
using Melrevio.Common;
using Melrevio.ARM.Properties;

namespace Melrevio.ARM.Forms
{
    public partial class SelectVectorsForVectorsForm : Form
    {
        public SelectVectorsForVectorsForm()
        {
            InitializeComponent();
        }

        private CZGConfig m_czgConfig;

        /// <summary>
        /// Конфигурация объекта ЦЗВ-2 ... 
        /// </summary>
        public CZGConfig Config
        {
            get
            {
                return m_czgConfig;
            }
            set
            {
                m_czgConfig = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so the getter returns an empty list, not null, until Vectors is
        /// assigned.
        /// </summary>
        List<VectorData> m_Vectors = new List<VectorData>();

        public List<VectorData> Vectors
        {
            get
            {
                return m_Vectors;
            }
            set
            {
                m_Vectors = value;
                // Rows are cleared even when the new value is null, which leaves the list empty.
                listViewVectors.Items.Clear();
                if (m_Vectors != null)
                {
                    foreach (VectorData vd in m_Vectors)
                    {
                        ListViewItem lvi = listViewVectors.Items.Add(vd.K.ToString());
                        lvi.SubItems.Add(vd.Name);
                        // The Tag is the only link from a row back to its object, and both
                        // SelectedVectors and the label edit handler depend on it.
                        lvi.Tag = vd;
                    }
                }
            }
        }

        /// <summary>
        /// Перечень выбранных пользователем векторов ...
        /// </summary>
        public List<VectorData> SelectedVectors
        {
            get
            {
                // Collects the checked rows in display order, and an empty list means nothing is
                // checked.
                List<VectorData> ret = new List<VectorData>();
                for (int i = 0; i < listViewVectors.Items.Count; i++)
                    if (listViewVectors.Items[i].Checked)
                        ret.Add(listViewVectors.Items[i].Tag as VectorData);
                return ret;
            }
            set
            {
                // This only adds check marks and never clears any. Each VectorID is used as a row
                // index, so VectorID 2 checks the third row, and an ID outside 0..Count-1 throws.
                if (value != null)
                {
                    foreach (VectorData vd in value)
                        listViewVectors.Items[vd.VectorID].Checked = true;
                }
            }
        }

        private void listViewVectors_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // A null Label means the edit was cancelled or left unchanged, so K keeps its value.
            if (e.Label == null || e.Item < 0)
                return;
            int k;
            try
            {                
                // Text such as "12" gives 12. Non-numeric text or a number beyond the int range
                // throws, which leads to the catch block.
                k = Convert.ToInt32(e.Label);
            }
            catch
            {
                Common.Common.ShowError(Resources.TheValueEnteredIsMalformedEnterAnInteger);
                // Cancelling the edit puts back the previous label text, so the row and K stay
                // consistent.
                e.CancelEdit = true;
                return;
            }
            VectorData vd = this.listViewVectors.Items[e.Item].Tag as VectorData;
            if (vd != null)
                vd.K = k;
        }
    }
}
