/*
 * Shows a CzgDigitalBlock as a vertical list of numbered rows, each with LED circles and the
 * circuit's name. Assigning the block fills the inherited label and colour arrays, using green for
 * every circuit, and then sets Count. The constructor sizes the width to the header text. Draw
 * lays out the two header lines and then the rows in groups of sixteen, and grows the control to
 * fit what it drew. Brushes are created on each paint and released in a finally block, even when a
 * drawing error is logged.
 */
using System;
using Melrevio.ARMLib.Debug;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG2.Blocks;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;

namespace Melrevio.ARMForms.Controls
{
    public class DigitalInputBlockPanel2 : SignalsPanel1
    {
        #region private fields

        private CzgDigitalBlock _czgBlock;
        #endregion
        #region public properties

        public CzgDigitalBlock CZGBlock
        {
            get
            {
                return _czgBlock;
            }
            set
            {
                // Labels and colours are rebuilt only for a different, non-null block. Every
                // circuit shows light green when on and dark green when off. Count is assigned
                // last, once the arrays it describes exist.
                if (_czgBlock != value)
                {
                    _czgBlock = value;
                    if (_czgBlock != null)
                    {
                        m_Labels = new string[_czgBlock.Circuits.Count];
                        for (int n = 0; n < _czgBlock.Circuits.Count; n++)
                            m_Labels[n] = _czgBlock.Circuits[n].Name;
                        m_onColors = new Color[_czgBlock.Circuits.Count];
                        m_offColors = new Color[_czgBlock.Circuits.Count];
                        for (int i = 0; i < _czgBlock.Circuits.Count; i++)
                        {
                            m_onColors[i] = Color.LightGreen;
                            m_offColors[i] = Color.Green;
                        }
                        Count = _czgBlock.Circuits.Count;
                    }
                }
            }
        }
        #endregion

        #region constructors and destructors

        public DigitalInputBlockPanel2(CzgDigitalBlock czgBlock)
        {
            // Autoscroll is switched off on the inherited ScrollPanel before the block is
            // assigned; Draw later moves that panel to the bottom edge itself.
            ScrollPanel.AutoScroll = false;

            CZGBlock = czgBlock;
            
            using (Graphics g = CreateGraphics())
            {
                var str = _czgBlock.Name + "(" + _czgBlock.LzgBlock.Name + ")";
                var size = g.MeasureString(str.ToUpper(), Font);

                str = _czgBlock.LzgBlock.BlockTypeDescription.Title;
                var size2 = g.MeasureString(str.ToUpper(), Font);

                // The width takes the wider of the two header lines. For example, 120 px for the
                // name line and 90 px for the type title give 120. After that, 10 px of padding is
                // always added.
                var maxWidth = Math.Max(size2.Width, size.Width); 

                if ((int)maxWidth > Width) Width = (int)maxWidth;
            }
            Width += 10;
        }
        #endregion
        #region public methods

        public override void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            int top = 0;
            int left = 0;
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

                var str = _czgBlock.Name.ToUpper() + "(" + _czgBlock.LzgBlock.Name + ")";
                var size = g.MeasureString(str.ToUpper(), Font);
                var maxWidth =(int) size.Width;

                // Header lines are centred in the current width and shifted 5 px right. Math.Max
                // stops a line wider than the panel from starting at a negative x.
                top = 2;
                g.DrawString(str.ToUpper(), Font, blackBrush, Math.Max(0,((Width - size.Width) / 2.0f)) + 5, top);
                top += (int)size.Height + 1;

                str = _czgBlock.LzgBlock.BlockTypeDescription.Title;
                size = g.MeasureString(str.ToUpper(), Font);
                maxWidth = Math.Max((int)size.Width, maxWidth);
                g.DrawString(str.ToUpper(), Font, blackBrush, Math.Max(0, ((Width - size.Width) / 2.0f)) + 5, top);
                top += (int)size.Height + 1;

                int height = (int)g.MeasureString("0", Font).Height;
                int led_height = height - 4;
                for (int i = 0; i < Count; i++)
                {
                    // An extra blank row is added before every sixteenth row, starting with the
                    // first. Circuits 1 to 16 therefore form a block, and circuit 17 starts after
                    // a gap.
                    if (i % 16 == 0 || i == 0)
                    {
                        top += height + 1;
                    }
                    // Row numbers are 1-based and right-aligned in three characters. The LEDs
                    // start after the measured width of "000", so numbers up to 999 line up.
                    str = Convert.ToString(i + 1);
                    str = str.PadLeft(3, ' ');
                    left = 5;
                    g.DrawString(str, Font, blackBrush, left, top);
                    left += Convert.ToInt32(g.MeasureString("000", Font).Width);

                    size = g.MeasureString(m_Labels[i], Font);

                    // Each of the m_CountLED columns shows m_State[j, i] for circuit i, using the
                    // on or off brush. Circles are height - 4 across, drawn 2 px down and spaced
                    // height + 1 apart.
                    for (int j = 0; j < m_CountLED; j++)
                    {
                        Brush curBrush = m_State[j, i] ? brush[i, 1] : brush[i, 0];
                        g.FillEllipse(curBrush, left, top + 2, led_height, led_height);
                        g.DrawEllipse(Pens.Black, left, top + 2, led_height, led_height);
                        left += height + 1;
                    }

                    // maxWidth tracks the right edge of the widest row, label included, so the
                    // width check after the loop can fit every row.
                    if (maxWidth < left + (int)size.Width) 
                        maxWidth = left + (int)size.Width;
                    

                    g.DrawString(m_Labels[i], Font, blackBrush, left, top);                    
                    top += height + 1;
                }

                // The panel only grows. Its width rises to the widest row plus the vertical
                // scrollbar width and the margin. Its height rises to the last drawn row, with
                // ScrollPanel moved to stay at the bottom edge.
                if (Width < maxWidth + SystemInformation.VerticalScrollBarWidth + Margin.All)
                    Width = maxWidth + SystemInformation.VerticalScrollBarWidth + Margin.All;                    

                if (top > Height)
                {
                    Height = top;
                    ScrollPanel.Location = new Point(0, Height - ScrollPanel.Height);
                }

                g.DrawRectangle(Pens.Gray, 1, 1, this.Width - 2, this.Height - 2);                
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
        /// <summary>
        /// Base disposal runs first, and then the block reference is dropped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _czgBlock = null;
        }
        #endregion
        #region private methods
        #endregion
    }
}
