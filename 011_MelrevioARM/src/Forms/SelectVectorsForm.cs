/*
 * Lists the vectors of a CZGConfig as check-boxed rows, numbered from 1 and all checked at first,
 * and returns the CZGVector objects the user leaves checked. Assigning czgConfig rebuilds the
 * rows. It skips average vectors and, unless AllVisibility is true, any vector not marked
 * ARMVisible, so AllVisibility has to be set before czgConfig. CheckedVectors and AllChecked read
 * the check marks, and the two context-menu items clear or set every mark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.ARM.Forms
{
    public partial class SelectVectorsForm : Form
    {
        public SelectVectorsForm()
        {
            InitializeComponent();
        }

        CZGConfig _czgConfig = null;
        /// <summary>
        /// Конфигурация объекта ЦЗВ-2 ... 
        /// </summary>
        public CZGConfig czgConfig { get { return _czgConfig; } set 
        {
            _czgConfig = value;
            listViewVectors.Items.Clear();
            if (_czgConfig != null)
            {
                // Only rows that are shown get a number, so skipped vectors leave no gaps. For
                // example, if the second of three vectors is skipped, the rows read "1." and "2.".
                int number = 1;
                foreach (CZGVector vector in _czgConfig.VectorList)
                {
                    if (!(vector is CZGAverageVector) && (vector.ARMVisible || this.AllVisibility))
                    {
                        ListViewItem item = listViewVectors.Items.Add(Convert.ToString(number++) + @".");
                        item.SubItems.Add(vector.Name);
                        // Every row starts checked, so a caller that never sets CheckedVectors
                        // gets all the listed vectors back.
                        item.Checked = true;
                        item.Tag = vector;
                    }
                }
            }
        } }

        /// <summary>
        /// Перечень выбранных пользователем векторов ...
        /// </summary>
        public List<CZGVector> CheckedVectors
        {
            get
            {
                List<CZGVector> ret = new List<CZGVector>();
                for (int i = 0; i < listViewVectors.Items.Count; i++)
                    if (listViewVectors.Items[i].Checked)
                        ret.Add(listViewVectors.Items[i].Tag as CZGVector);
                return ret;
            }
            set
            {
                // Each row is set to whether its vector is in the given list, so rows not in the
                // list are unchecked. Nothing changes if no config has been assigned or the value
                // is null.
                if (_czgConfig != null && value != null)
                    for (int i = 0; i < listViewVectors.Items.Count; i++)
                        listViewVectors.Items[i].Checked = value.Contains(listViewVectors.Items[i].Tag as CZGVector);
            } 
        }

        /// <summary>
        /// Признак выбора всех векторов
        /// </summary>
        public bool AllChecked
        {
            get
            {
                for (int i = 0; i < listViewVectors.Items.Count; i++)
                    if (!listViewVectors.Items[i].Checked)
                        return false;
                // This also returns true when the list has no rows.
                return true;
            }
        }

        /// <summary>
        /// Если false, то выводятся векторы только с ARMVisible
        /// </summary>
        public bool AllVisibility
        {
            get;
            set;
        }

        private void toolStripMenuItemClearAll_Click(object sender, EventArgs e)
        {
            // This unchecks every row that is shown, whatever its vector.
            for (int i = 0; i < listViewVectors.Items.Count; i++)
                listViewVectors.Items[i].Checked = false;
        }

        private void toolStripMenuItemSetAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listViewVectors.Items.Count; i++)
                listViewVectors.Items[i].Checked = true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
        }
    }
}
