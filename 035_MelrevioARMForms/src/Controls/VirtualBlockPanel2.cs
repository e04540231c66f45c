/*
 * Draws a virtual output block as a numbered column of LED rows with labels, one LED per
 * m_CountLED entry from the inherited m_State. Setting CZGBlock fills labels and colours from the
 * block's circuits. The constructor widens the panel to fit its header texts and repaints on each
 * resize. Draw lays out the header and rows, puts a blank row before each group of 16, and grows
 * the panel height when needed. It also records the row pitch and first-row position in inherited
 * fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;

using Melrevio.ARMLib.Debug;

using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.ARMForms.Controls
{
    public class VirtualBlockPanel2 : SignalsPanel1
    {
        private CzgOutputVirtualBlock m_czgBlock = null;
        public CzgOutputVirtualBlock CZGBlock
        {
            get
            {
                return this.m_czgBlock;
            }
            set
            {
                // Rebuilds only for a different, non-null block; Count is set last, after the
                // arrays it sizes exist.
                if (this.m_czgBlock != value)
                {
                    this.m_czgBlock = value;

                    if (m_czgBlock != null)
                    {
                        m_Labels = new string[this.m_czgBlock.Circuits.Count];
                        for (int index = 0; index < m_czgBlock.Circuits.Count; index++)
                        {
                            m_Labels[index] = this.m_czgBlock.Circuits[index].Name;
                        }
                        m_onColors = new Color[this.m_czgBlock.Circuits.Count];
                        m_offColors = new Color[this.m_czgBlock.Circuits.Count];
                        for (int index = 0; index < m_czgBlock.Circuits.Count; index++)
                        {
                            // Enabled circuits use red when on and maroon when off. Disabled
                            // circuits are light gray in both states, so their LED looks the same
                            // whatever the state.
                            m_onColors[index] = m_czgBlock.Circuits[index].OutputEnabled ? Color.Red : Color.LightGray;
                            m_offColors[index] = m_czgBlock.Circuits[index].OutputEnabled ? Color.Maroon : Color.LightGray;
                        }
                        Count = m_czgBlock.Circuits.Count;
                    }
                }
            }
        }
        /// <summary>
        /// The block must not be null. The panel widens to the wider of the upper-cased type title
        /// and the "name(LZG name)" header, then always gains 10 more pixels.
        /// </summary>
        public VirtualBlockPanel2(CzgOutputVirtualBlock czgBlock)
        {
            this.CZGBlock = czgBlock;
            // Each resize repaints, so the border and the centred header follow the new size.
            this.Resize += new EventHandler(this.BlockPanel_Resize);


            using (Graphics g = this.CreateGraphics())
            {
                string NameTitle = this.m_czgBlock.LzgBlock.BlockTypeDescription.Title;
                SizeF size = g.MeasureString(NameTitle.ToUpper(), this.Font);
                NameTitle = this.m_czgBlock.Name + "(" + this.m_czgBlock.LzgBlock.Name + ")";

                float width = Math.Max(g.MeasureString(NameTitle.ToUpper(), this.Font).Width, size.Width);

                if ((int)width > this.Width) this.Width = (int)width;
            }

            this.Width += 10;
        }

        private void BlockPanel_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        public override void Draw(Graphics g)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            int pos_x = 0, pos_y = 0;

            Brush[,] brShPens = new Brush[this.Count, 2];
            for (int Index = 0; Index < Count; Index++)
            {
                brShPens[Index, 0] = new SolidBrush(this.m_offColors[Index]);
                brShPens[Index, 1] = new SolidBrush(this.m_onColors[Index]);
            }
            try
            {
                Pen m_BlackPen = Pens.Gray;

                Brush brBl = Brushes.Black;
                g.DrawRectangle(m_BlackPen, 1, 1, this.Width - 2, this.Height - 2);

                string str = this.m_czgBlock.Name + "(" + this.m_czgBlock.LzgBlock.Name + ")";
                SizeF strSize = g.MeasureString(str.ToUpper(), this.Font);

                pos_y = 2;
                // Both header lines are centred on the panel width and shifted 5 pixels right.
                g.DrawString(str.ToUpper(), this.Font, brBl, (this.Width - strSize.Width) / 2 + 5, pos_y);

                pos_y += ((int)strSize.Height + 1);

                // Название блока
                str = m_czgBlock.LzgBlock.BlockTypeDescription.Title;
                strSize = g.MeasureString(str.ToUpper(), this.Font);
                g.DrawString(str.ToUpper(), this.Font, brBl, (this.Width - strSize.Width) / 2 + 5, pos_y);

                pos_y += ((int)strSize.Height + 1);

                int rect_size = (int)g.MeasureString("0", this.Font).Height;	 // размер светодиода 

                int ledWh = rect_size - 4;	// размер светодиода белого цвета 
                // m_ledHeight is the row pitch, and m_firstLedYPos is the top of index 0's row,
                // one pitch below the header because a blank row precedes index 0. Example: a
                // header ending at 30 with a 13-pixel font gives a pitch of 14 and a first row at
                // 44.
                m_ledHeight = rect_size + 1;
                m_firstLedYPos = pos_y + m_ledHeight;

                for (int Index = 0; Index < Count; Index++)
                {
                    // Blank row before indexes 0, 16, 32 and so on, giving groups of 16.
                    if ((Index % 16) == 0 || Index == 0)
                    {
                        pos_y += (rect_size + 1);
                    }

                    string temp_str = Convert.ToString(Index + 1);
                    temp_str = temp_str.PadLeft(3, ' ');

                    pos_x = 0;
                    g.DrawString(temp_str, this.Font, brBl, pos_x, pos_y);
                    // LEDs start after a column as wide as "000", so left-padded numbers of up to
                    // three digits line up.
                    pos_x += Convert.ToInt32(g.MeasureString("000", this.Font).Width);

                    for (int ledIndex = 0; ledIndex < this.m_CountLED; ledIndex++)
                    {
                        Brush sbr = this.m_State[ledIndex, Index] ? brShPens[Index, 1] : brShPens[Index, 0];

                        g.FillEllipse(sbr, pos_x, pos_y + 2, ledWh, ledWh);
                        g.DrawEllipse(Pens.Black, pos_x, pos_y + 2, ledWh, ledWh);

                        pos_x += (rect_size + 1);
                    }
                    g.DrawString(this.m_Labels[Index], this.Font, brBl, pos_x, pos_y);
                    pos_y += (rect_size + 1);
                }

                // The panel only grows, and ScrollPanel is moved to the new bottom edge.
                if (pos_y > this.Height)
                {
                    this.Height = pos_y;
                    ScrollPanel.Location = new Point(0, this.Height - ScrollPanel.Height);
                }
                
            }
            catch (Exception e)
            {
                // Drawing errors are logged at Error level instead of reaching the paint caller;
                // the finally block still frees the brushes.
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SPPaintBlockError, e, DebugLevel.Error);
            }
            finally
            {
                for (int Index = 0; Index < Count; Index++)
                {
                    brShPens[Index, 0].Dispose();
                    brShPens[Index, 1].Dispose();
                }
            }
        }

        /// <summary>
        /// After base disposal, the block reference is dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            //подбирать выделение при разрушении класса
            this.m_czgBlock = null;
        }
    }
}
