/*
 * A fixed dialog with one check box per column. SelectedColumns turns the check boxes into column
 * numbers 0 to 6 and back, in a fixed order, and HideAverageCoulumnCheckbox removes the last one
 * from view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Melrevio.ARM.Forms
{
    public partial class SelectColumnsForm : Form
    {
        public SelectColumnsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter returns the indices of the checked boxes in ascending order: Name and Angle
        /// checked gives [0, 4]. The setter checks each box whose index is in the list and unchecks
        /// the rest; indices outside 0 to 6 are ignored.
        /// </summary>
        public List<int> SelectedColumns
        {
            get
            {
                List<int> selCols = new List<int>();
                if (checkBoxName.Checked)
                {
                    selCols.Add(0);
                }
                if (checkBoxPrimary.Checked)
                {
                    selCols.Add(1);
                }
                if (checkBoxSecondary.Checked)
                {
                    selCols.Add(2);
                }
                if (checkBoxRelated.Checked)
                {
                    selCols.Add(3);
                }
                if (checkBoxAngle.Checked)
                {
                    selCols.Add(4);
                }
                if (checkBoxFreq.Checked)
                {
                    selCols.Add(5);
                }
                if (checkBoxAverage.Checked)
                {
                    selCols.Add(6);
                }
                return selCols;
            }
            set
            {
                checkBoxName.Checked = value.Contains(0);
                checkBoxPrimary.Checked = value.Contains(1);
                checkBoxSecondary.Checked = value.Contains(2);
                checkBoxRelated.Checked = value.Contains(3);
                checkBoxAngle.Checked = value.Contains(4);
                checkBoxFreq.Checked = value.Contains(5);
                checkBoxAverage.Checked = value.Contains(6);
            }
        }

        /// <summary>
        /// Hides the last check box, moves both buttons up 50 pixels and shrinks the form by the
        /// same amount. The box keeps its checked state, so index 6 can still be returned if it was
        /// checked.
        /// </summary>
        public void HideAverageCoulumnCheckbox()
        {
            checkBoxAverage.Visible = false;
            buttonOK.Location = new Point(buttonOK.Location.X, buttonOK.Location.Y - 50);
            buttonCancel.Location = new Point(buttonCancel.Location.X, buttonCancel.Location.Y - 50);
            this.Height = this.Height - 50;
        }
    }
}
