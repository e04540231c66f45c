/*
 * Lays out a whole CzgIndicationBlock as IndicationBlockPanel2 children placed side by side, one
 * per LZG column, under a two-line header. The header gives the block and LZG names and the type
 * title. Assigning the block replaces the children, with each column's starting circuit computed
 * from the LED counts of the columns before it, and sizes this panel to the children.
 * SetIndicationBlockValues splits one bit array over the children in the same order. Draw repaints
 * the children, grows the panel to the lowest child, and draws the header and a border.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.ARMForms.Controls
{
    public class IndicationBlockPanel2All : SignalsPanel1
    {
        #region private fields

        private CzgIndicationBlock m_czgBlock;
        /// <summary>
        /// Children are kept in column order, and this order decides which consecutive bit range
        /// each child receives in SetIndicationBlockValues.
        /// </summary>
        private readonly List<IndicationBlockPanel2> m_IndicationBlockPanels =
            new List<IndicationBlockPanel2>();
        #endregion
        #region public properties

        public CzgIndicationBlock CZGBlock
        {
            get
            {
                return m_czgBlock;
            }
            set
            {
                if (m_czgBlock != value)
                {
                    m_czgBlock = value;
                    if (m_czgBlock != null)
                    {
                        // Old children are removed from Controls and from the list before new ones
                        // are built, so reassigning a block does not stack columns.
                        foreach (IndicationBlockPanel2 indicationBlockPanel in m_IndicationBlockPanels)
                            Controls.Remove(indicationBlockPanel);
                        m_IndicationBlockPanels.Clear();
                        int left = 2;
                        int maxHeight = this.Height;
                        using (Graphics g = CreateGraphics())
                        {
                            string str = m_czgBlock.Name.ToUpper() + "(" + m_czgBlock.LzgBlock.Name +")";
                            SizeF size = g.MeasureString(str, Font);
 
                            // Children start below the two header lines, each taking its measured
                            // height plus 1 px, which matches where Draw writes the header from
                            // top = 2.
                            int top = 2 + (int)size.Height + 1;

                            str = m_czgBlock.LzgBlock.BlockTypeDescription.Title;

                            size = g.MeasureString(str, Font);
                            top += (int)size.Height + 1;

                            for (int i = 0; i < m_czgBlock.LzgBlock.ColumnsCount; i++)
                            {                                
                                int idx = 0;

                                // A column's starting circuit is the sum of LedsCount over the
                                // earlier columns. With columns of 8, 8 and 4 LEDs, the children
                                // get (index, count) of (0, 8), (8, 8) and (16, 4).
                                for (int j = 0; j < i; j++)
                                {
                                    idx += m_czgBlock.LzgBlock.Columns[j].LedsCount;
                                }

                                int count = m_czgBlock.LzgBlock.Columns[i].LedsCount;

                                var indicationBlockPanel = new IndicationBlockPanel2(m_czgBlock, idx, count);
                                    
                                m_IndicationBlockPanels.Add(indicationBlockPanel);

                                // maxHeight starts at this panel's own height, so assigning a
                                // block never makes the panel shorter.
                                if (indicationBlockPanel.Height > maxHeight) maxHeight = indicationBlockPanel.Height;

                                indicationBlockPanel.Top = top;
                                indicationBlockPanel.Left = left;
                                this.Controls.Add(indicationBlockPanel);
                                left += indicationBlockPanel.Width;
                            }
                        }
                        // The width ends as 2 px plus all child widths plus the vertical scrollbar
                        // width.
                        left += SystemInformation.VerticalScrollBarWidth;
                        this.Width = left;
                        this.Height = maxHeight;
                    }
                }
            }
        }
        #endregion
        #region constructors and destructors

        public IndicationBlockPanel2All(CzgIndicationBlock czgBlock)
        {
            CZGBlock = czgBlock;
            this.Resize += new EventHandler(BlockPanel_Resize);
        }

        private void BlockPanel_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }
        #endregion
        #region public methods

        public override void Draw(Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            int height = this.Height;

            // Each child is invalidated so that it repaints along with the container. The
            // container's height is raised to one pixel below the lowest child.
            foreach (IndicationBlockPanel2 indicationBlockPanel2 in m_IndicationBlockPanels)
            {
                indicationBlockPanel2.Invalidate();
                if (indicationBlockPanel2.Bottom + 1 > height) height = indicationBlockPanel2.Bottom + 1;
            }
            if(height != this.Height) this.Height = height;
            ScrollPanel.Location = new Point(0, this.Height - ScrollPanel.Height);

            string str = m_czgBlock.Name.ToUpper() + "(" + m_czgBlock.LzgBlock.Name + ")";
            SizeF sizef = graphics.MeasureString(str, Font);

            int top = 2;
            graphics.DrawString(str.ToUpper(), Font, Brushes.Black, (this.Width - sizef.Width) / 2.0f, top);
            top += (int)sizef.Height + 1;

            str = m_czgBlock.LzgBlock.BlockTypeDescription.Title;

            sizef = graphics.MeasureString(str, Font);
            graphics.DrawString(str.ToUpper(), Font, Brushes.Black, (this.Width - sizef.Width)/2.0f, top);

            graphics.DrawRectangle(Pens.Gray, 1, 1, this.Width - 2, this.Height - 2);
        }

        public void SetIndicationBlockValues(BitArray bits)
        {
            // The array must cover every child's Count; children of 8, 8 and 4, for example, need
            // at least 20 bits. A shorter array raises InvalidDataException before any child is
            // changed.
            if (bits.Count < m_IndicationBlockPanels.Sum(x => x.Count))
            {
                throw (new InvalidDataException());
            }

            int j = 0;

            // Children receive consecutive ranges; in the example above these are bits 0 to 7, 8
            // to 15 and 16 to 19.
            foreach (IndicationBlockPanel2 indicationBlockPanel2 in m_IndicationBlockPanels)
            {
                indicationBlockPanel2.SetIndicationColumnValues(bits, j);

                j += indicationBlockPanel2.Count;
            }
        }

        /// <summary>
        /// Base disposal runs first, and then the block reference is dropped and the child list
        /// emptied.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            m_czgBlock = null;

            m_IndicationBlockPanels.Clear();
        }
        #endregion
        #region private methods
        #endregion
    }
}
