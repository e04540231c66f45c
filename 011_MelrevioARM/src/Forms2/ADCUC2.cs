/*
 * Shows one ADC block as a list of 26 rows, each with a channel number, an absolute value and an
 * angle, and lets a right-click mark one row as the base channel. Channels are numbered globally,
 * so row r of the block at position Index is channel r + Index*26, and m_BaseChannel holds that
 * global number or -1 for none. SetData refreshes the rows from measurements, the BaseAngle setter
 * re-expresses every angle relative to a reference, and the owner-draw handlers paint the base row
 * red with yellow text. Changing the base by mouse raises BaseAngleChangedHandler with the new
 * channel and its angle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Melrevio.ARM.Forms2
{
    public partial class ADCUC2 : UserControl
    {
        public ADCUC2 (int index, string ADCName)
        {
            InitializeComponent ();
            Index = index;
            groupBoxADC.Text = ADCName;
            InitializeForm ();
        }

        public double BaseAngle
        {
            get
            {
                // The base channel counts only if it falls in this block's range, e.g. Index 1
                // covers 26..51, so channel 30 maps to row 4 and its displayed angle text is
                // parsed back. Otherwise, including -1, the result is 0.
                if ((m_BaseChannel >= (MaxUsingChannel*Index)) && (m_BaseChannel < (MaxUsingChannel*(Index+1))))
                    return Convert.ToDouble (listViewADC.Items[m_BaseChannel % MaxUsingChannel].SubItems[ColumnAngleIndex].Text);
                else
                    return 0.0;
            }
            set
            {
                foreach (ListViewItem item in listViewADC.Items)
                {
                    // Works on the displayed text, so each call starts from the previously shifted
                    // and rounded angle, not from the raw data.
                    double angle = Convert.ToDouble (item.SubItems[ColumnAngleIndex].Text);
                    angle -= value;
                    // Wraps once into roughly ±180, e.g. 170 minus -30 gives 200, which becomes
                    // -160.
                    if (angle > 180.0)
                        angle -= 360.0;
                    else
                    if (angle < -180.0)
                        angle += 360.0;
                    item.SubItems[ColumnAngleIndex].Text = string.Format ("{0:F1}", angle);
                }
            }
        }

        public int BaseChannel
        {
            get { return m_BaseChannel; }
            set
            {
                if (m_BaseChannel != value)
                {
                    // With -1 the remainder is -1 in C#, so the range check below skips the row
                    // lookup when no base was set.
                    Int32 OldSelItem = m_BaseChannel % MaxUsingChannel;
                    bool Selected = ((OldSelItem >= 0) && (listViewADC.Items.Count - 1 >= OldSelItem));
                    if (Selected)
                    {
                        if (listViewADC.SelectedItems.Count == 0)
                            listViewADC.Items[OldSelItem].Selected = true;
                        int val = MaxUsingChannel*Index;
                        // Colours are reset only when the old base lies in this block; the new
                        // base is not highlighted here and no event is raised, so the paint
                        // handlers pick it up from m_BaseChannel.
                        if ((m_BaseChannel >= val) && (m_BaseChannel < val + MaxUsingChannel))
                        {
                            listViewADC.Items[OldSelItem].BackColor = listViewADC.BackColor;
                            listViewADC.Items[OldSelItem].ForeColor = listViewADC.ForeColor;
                        }
                    }
                    m_BaseChannel = value;
                }
            }
        }

        public int Column1Width
        {
            get { return columnNo1.Width; }
            set { columnNo1.Width = value; }
        }

        public int Column2Width
        {
            get { return columnAbsValue1.Width; }
            set { columnAbsValue1.Width = value; }
        }

        public int Column3Width
        {
            get { return columnAngle1.Width; }
            set { columnAngle1.Width = value; }
        }


        public event BaseAngleChangedEventHandler BaseAngleChangedHandler;

        private void InitializeForm ()
        {
            // Decimal places for the absolute value column come from the application settings,
            // replacing the default of 3.
            Digits = Properties.Settings.Default.Digits;
            
            for (int i = 0; i < MaxUsingChannel; ++i)
            {
                ListViewItem item = listViewADC.Items.Add ((i+1).ToString());
                item.SubItems.Add (string.Format ("{0:F" + Digits + "}", 0.0));
                item.SubItems.Add (string.Format ("{0:F1}", 0.0));
            }

            // The first block marks its first row, channel 0, as the base at start-up by sending a
            // synthetic right-click through the same path as the mouse.
            if (Index == 0)
            {
                Rectangle RowRect = listViewADC.GetItemRect (0);
                listViewADC_MouseDown (listViewADC, new MouseEventArgs (MouseButtons.Right, 1, RowRect.X, RowRect.Y, 0));
            }
        }

        internal void SetData (List<ADCInfo> data)
        {
            // Skips updates until the rows and their angle sub-item exist. Otherwise data must
            // hold at least 26 entries, read in row order.
            if ((listViewADC.Items.Count == 0) || (listViewADC.Items[0].SubItems.Count <= ColumnAngleIndex)) return; 
            for (Int32 i = 0; i < MaxUsingChannel; ++i)
            {
                listViewADC.Items[i].SubItems[ColumnAbsValueIndex].Text = string.Format ("{0:F" + Digits + "}", data[i].Value);
                listViewADC.Items[i].SubItems[ColumnAngleIndex].Text = string.Format ("{0:F1}", data[i].Angle);
            }
        }

        private void listViewADC_MouseDown (object sender, MouseEventArgs e)
        {
            ListView listView = sender as ListView;
            if ((listView != null) && (e.Button == MouseButtons.Right))
            {
                ListViewItem item = listView.GetItemAt (e.X, e.Y);
                if (item != null)
                {
                    // Resets row m_BaseChannel % 26 in this list even when the old base belongs to
                    // another block.
                    if (m_BaseChannel >= 0)
                    {
                        listView.Items[m_BaseChannel % MaxUsingChannel].BackColor = listView.BackColor;
                        listView.Items[m_BaseChannel % MaxUsingChannel].ForeColor = listView.ForeColor;
                    }
                    int newBaseChannel = item.Index + Index*MaxUsingChannel;
                    // Clicking the current base row clears the selection to -1; any other row
                    // becomes the base, e.g. row 3 in block 1 gives channel 29.
                    if (newBaseChannel == m_BaseChannel)
                        m_BaseChannel = -1;
                    else
                    {
                        m_BaseChannel = newBaseChannel;
                        if (m_BaseChannel >= 0)
                        {
                            int OldItem = m_BaseChannel % MaxUsingChannel;
                            listView.Items[OldItem].BackColor = Color.Red;
                            listView.Items[OldItem].ForeColor = Color.Yellow;
                            listView.Items[OldItem].UseItemStyleForSubItems = true;
                        }
                    }
                    // After clearing, BaseAngle reads 0 because -1 is outside every block's range.
                    OnBaseAngleChanged (new BaseAngleChangedEventArgs (m_BaseChannel, BaseAngle));
                }
            }
        }

        private void OnBaseAngleChanged (BaseAngleChangedEventArgs e)
        {
            // Copying the delegate keeps the invocation on the subscriber list as it was when
            // read.
            var handler = BaseAngleChangedHandler;
            handler?.Invoke(this, e);
        }

        private void listViewADC_DrawColumnHeader (object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void listViewADC_DrawItem (object sender, DrawListViewItemEventArgs e)
        {
            // Only the base row of this block leaves DrawDefault false, so its background is not
            // painted by default and DrawSubItem supplies it.
            if ((m_BaseChannel < (MaxUsingChannel*Index)) || (m_BaseChannel >= (MaxUsingChannel*(Index+1))))
                e.DrawDefault = true;
            else
            if (e.Item.Index != m_BaseChannel % MaxUsingChannel)
                e.DrawDefault = true;
        }

        /// <summary>
        /// Sub-item positions match the order columns are filled in InitializeForm: number,
        /// absolute value, angle.
        /// </summary>
        const int ColumnAbsValueIndex = 1;
        const int ColumnAngleIndex = 2;
        public const int MaxADCChannel = 32;
        /// <summary>
        /// Rows per block and the stride between blocks' global channel numbers.
        /// </summary>
        public const int MaxUsingChannel = 26;

        private void listViewADC_DrawSubItem (object sender, DrawListViewSubItemEventArgs e)
        {
            if ((e.ItemIndex < 0) || (e.ItemIndex >= listViewADC.Items.Count))
                e.DrawDefault = true;
            else
            {
                int index; 
                if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected)
                {
                    e.Graphics.FillRectangle (Brushes.Blue, e.Bounds);
                    e.Graphics.DrawString (e.SubItem.Text, e.Item.Font, Brushes.White, e.Bounds.X, e.Bounds.Y);
                }
                else
                {
                    // Non-selected cells draw only text in the sub-item's colour over the default
                    // background.
                    using (Brush brush = new SolidBrush (e.SubItem.ForeColor))
                    {
                        e.Graphics.DrawString (e.SubItem.Text, e.Item.Font, brush, e.Bounds.X, e.Bounds.Y);
                    }
                }
                index = (Index*MaxUsingChannel);
                if ((m_BaseChannel >= index) && (m_BaseChannel < index + MaxUsingChannel) && (e.Item.Index == m_BaseChannel % MaxUsingChannel))
                {
                    // The base row is painted last, so red with yellow text overrides the blue
                    // selection colours.
                    e.Graphics.FillRectangle (Brushes.Red, e.Bounds);
                    e.Graphics.DrawString (e.SubItem.Text, e.Item.Font, Brushes.Yellow, e.Bounds.X, e.Bounds.Y, StringFormat.GenericDefault);
                }
            }
        }

        /// <summary>
        /// Position of this block among the ADC blocks, fixed at construction and used to map rows
        /// to global channels.
        /// </summary>
        private readonly int Index;
        private int Digits = 3;
        private int m_BaseChannel = -1;
    }

    /// <summary>
    /// Carries the base channel and its angle as read at the moment of the change; a channel of -1
    /// comes with an angle of 0.
    /// </summary>
    public class BaseAngleChangedEventArgs : EventArgs
    {
        public BaseAngleChangedEventArgs (int basechannel, double baseangle)
        {
            BaseChannel = basechannel;
            BaseAngle = baseangle;
        }

        public double BaseAngle;
        public int BaseChannel;
    }
}
