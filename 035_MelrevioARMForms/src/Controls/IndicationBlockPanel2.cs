/*
 * Shows one column of a CzgIndicationBlock: a slice of BlockCircuitCount circuits starting at
 * circuit Index. Each circuit is drawn as a numbered row of LEDs with its name, under the column's
 * name. The constructor must store Index and the count before the block is assigned, because the
 * setter reads both. The setter builds the inherited labels, per-circuit colours from each
 * circuit's LedColor, and a width that fits the block type title. SetIndicationColumnValues copies
 * a run of bits into the first LED row and asks for a repaint. Draw lays out the rows and grows
 * this control and its parent to fit.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Melrevio.ARMLib.Debug;
using Melrevio.Common.Properties;
using System.Collections;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.ARMForms.Controls
{
    public class IndicationBlockPanel2 : SignalsPanel1
    {
        #region private fields

        private CzgIndicationBlock m_czgBlock;
        /// <summary>
        /// Number of circuits in this column's slice; it becomes Count once a block is assigned.
        /// </summary>
        private readonly int BlockCircuitCount;
        /// <summary>
        /// Offset of the slice's first circuit within the block's Circuits, so local row n maps to
        /// Circuits[Index + n].
        /// </summary>
        private readonly int Index;
        #endregion
        #region public properties

        public CzgIndicationBlock CZGBlock
        {
            get { return m_czgBlock; }
            set
            {
                if (m_czgBlock != value)
                {
                    m_czgBlock = value;
                    if (m_czgBlock != null)
                    {
                        m_Labels = new string[BlockCircuitCount];
                        for (int n = 0; n < BlockCircuitCount; n++)
                            m_Labels[n] = m_czgBlock.Circuits[Index + n].Name;
                        m_onColors = new Color[BlockCircuitCount];
                        m_offColors = new Color[BlockCircuitCount];
                        for (int i = 0; i < BlockCircuitCount; i++)
                        {
                            // Green LEDs use light green for on and dark green for off. Red LEDs
                            // use red and maroon when the circuit's output is enabled. Otherwise
                            // they use light grey for both states, so on and off look the same.
                            // Any other LedColor leaves both entries at default(Color), which is
                            // Color.Empty.
                            switch (m_czgBlock.Circuits[Index + i].LedColor)
                            {
                                case IndicationBlockLedColor.Green:
                                    m_onColors[i] = Color.LightGreen;
                                    m_offColors[i] = Color.Green;
                                    break;
                                case IndicationBlockLedColor.Red:
                                    m_onColors[i] = m_czgBlock.Circuits[Index + i].OutputEnabled ? Color.Red : Color.LightGray;
                                    m_offColors[i] = m_czgBlock.Circuits[Index + i].OutputEnabled ? Color.Maroon : Color.LightGray;
                                    break;
                            }
                        }
                        Count = BlockCircuitCount;
                        using (var g = CreateGraphics())
                        {
                            SizeF size = g.MeasureString(m_czgBlock.LzgBlock.BlockTypeDescription.Title, Font);

                            // The width grows to fit the type title plus the vertical scrollbar
                            // width plus 11 px, and is never reduced here.
                            if(size.Width + SystemInformation.VerticalScrollBarWidth+11 > Width) 
                                Width = Convert.ToInt32(size.Width + SystemInformation.VerticalScrollBarWidth + 11);
                        }
                    }
                }
            }
        }
        #endregion
        #region constructors and destructors

        public IndicationBlockPanel2(CzgIndicationBlock czgBlock, int index, int count)
        {
            // The CZGBlock setter reads Index and BlockCircuitCount, so both are stored before the
            // block is assigned.
            Index = index;
            BlockCircuitCount = count;
            CZGBlock = czgBlock;
            this.Resize += new EventHandler(BlockPanel_Resize);
        }
        void BlockPanel_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        #endregion
        #region public methods

        /// <summary>
        /// Copies m_Count bits, starting at startIdx, into LED row 0 of m_State; no other row is
        /// written. With startIdx 8 and four rows, bits 8 to 11 become the states of rows 1 to 4.
        /// bits must hold at least startIdx + m_Count entries, or the BitArray indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetIndicationColumnValues(BitArray bits, int startIdx)
        {
            for (int i = 0; i < m_Count; i++)
            {
                m_State[0, i] = bits[startIdx + i];
            }
            Invalidate();
        }

        public override void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            int left = 0;
            int width = 0;
            //Создаем
            Brush[,] brush = new Brush[Count, 2];
            for (int i = 0; i < Count; i++)
            {
                brush[i, 0] = new SolidBrush(m_offColors[i]);
                brush[i, 1] = new SolidBrush(m_onColors[i]);
            }

            try
            {           
                Brush blackBrush = Brushes.Black;
                // The heading is the ColumnName of the slice's first circuit. Here width holds the
                // running vertical offset, not a horizontal size.
                string str = m_czgBlock.Circuits[Index].ColumnName;
                SizeF sizef = g.MeasureString(str, Font);
                width = 2;
                g.DrawString(str.ToUpper(), Font, blackBrush, (this.Width - sizef.Width) / 2.0f, width);
                width += (int)sizef.Height + 1;
                int height = (int)g.MeasureString("0", Font).Height;
                int led_height = height - 4;
                for (int i = 0; i < Count; i++)
                {               
                    // A single blank row separates the heading from the first circuit; unlike the
                    // digital panel, rows are not grouped by sixteen.
                    if (i == 0)
                    {                        
                        width += height + 1;
                    }
                    str = Convert.ToString(i + 1);
                    str = str.PadLeft(3, ' ');
                    left = 0;
                    g.DrawString(str, Font, blackBrush, left, width);
                    left = Convert.ToInt32(g.MeasureString("000", Font).Width);
                    for (int j = 0; j < m_CountLED; j++)
                    {
                        Brush curBrush = m_State[j, i] ? brush[i, 1] : brush[i, 0];
                        // A circuit with SignalFixing gets a yellow halo one full row height
                        // across, shifted 2 px left and up from the LED. Its LED is then drawn
                        // without the black outline.
                        if (!m_czgBlock.Circuits[Index + i].SignalFixing)
                        {
                            g.FillEllipse(curBrush, left, width + 2, led_height, led_height);
                            g.DrawEllipse(Pens.Black, left, width + 2, led_height, led_height);                    
                        }
                        else
                        {
                            g.FillEllipse(Brushes.Yellow, left - 2, width, height, height);
                            g.FillEllipse(curBrush, left, width + 2, led_height, led_height);        
                        }
                        left += height + 1;
                    }
                    g.DrawString(m_Labels[i], Font, blackBrush, left, width);                    
                    width += height + 1;
                }

                // When the rows run past the bottom, the panel grows to fit them and ScrollPanel
                // stays at the bottom edge. The parent is also enlarged so that its height reaches
                // one pixel past this panel's Bottom.
                if (width > this.Height)
                {
                    this.Height = width;
                    ScrollPanel.Location = new Point(0, this.Height - ScrollPanel.Height);
                    if (Parent != null && Parent.Height < Bottom + 1)
                        Parent.Height = Bottom + 1;
                }
            }
            catch (Exception ex)
            {
                // A drawing failure is logged and the rest of this paint is skipped; the finally
                // block still disposes every brush.
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SPPaintBlockError, ex, DebugLevel.Error);
            }
            finally
            {
                for (int i = 0; i < Count; i++)
                {
                    brush[i, 0].Dispose();
                    brush[i, 1].Dispose();
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            m_czgBlock = null;
        }
        #endregion
        #region private methods
        #endregion
    }
}
