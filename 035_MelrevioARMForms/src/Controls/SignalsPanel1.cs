using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.ARMForms.Controls
{
    /// <summary>
    /// Panel of signal lamps: Count rows (one per signal, with its label), each with CountLED lamps.
    /// m_State is indexed lamp first, row second. The block panels derive from it and draw their own
    /// layout in Draw; ScrollPanel stays at the bottom edge.
    /// </summary>
    public class SignalsPanel1 : UserControl
    {
        protected int m_Count;
        protected int m_CountLED = 1;
        protected string[] m_Labels = new string[0];
        protected Color[] m_onColors = {Color.Lime};
        protected Color[] m_offColors = {Color.Green};
        protected bool[] m_Visible = new bool[0];
        protected bool[,] m_State = new bool[1, 0];
        protected int m_firstLedYPos;
        protected int m_ledHeight;

        // A marker without size at the bottom edge: it sets the scrolled height only (a panel's
        // default width would add a horizontal scroll bar over the last row).
        public Panel ScrollPanel = new Panel {Size = Size.Empty, Dock = DockStyle.None};

        public SignalsPanel1()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            Controls.Add(ScrollPanel);
        }

        public SignalsPanel1(int count, int countled, Color[] oncolors, Color[] offcolors, string[] labels)
            : this()
        {
            m_CountLED = countled;
            m_onColors = oncolors;
            m_offColors = offcolors;
            m_Labels = labels ?? new string[count];
            Count = count;
        }

        /// <summary>
        /// Number of signal rows; setting it clears the states and shows every row.
        /// </summary>
        public int Count
        {
            get { return m_Count; }
            set
            {
                m_Count = value;
                m_State = new bool[m_CountLED, value];
                m_Visible = new bool[value];
                for (var i = 0; i < value; i++) m_Visible[i] = true;
                if (m_Labels == null || m_Labels.Length < value)
                {
                    var labels = new string[value];
                    if (m_Labels != null) Array.Copy(m_Labels, labels, m_Labels.Length);
                    m_Labels = labels;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Bit i of value lights lamp led of row i.
        /// </summary>
        public virtual void SetValues(uint value, int led)
        {
            SetValues(value, led, uint.MaxValue);
        }

        /// <summary>
        /// As SetValues(value, led), but only the rows whose bit is set in mask change.
        /// </summary>
        public virtual void SetValues(uint value, int led, uint mask)
        {
            if (led < 0 || led >= m_CountLED) return;
            for (var i = 0; i < m_Count && i < 32; i++)
                if ((mask & (1u << i)) != 0)
                    m_State[led, i] = (value & (1u << i)) != 0;
            Invalidate();
        }

        /// <summary>
        /// For more than 32 rows: bit i % 32 of word i / 32 lights lamp led of row i; rows past the
        /// given words keep their state.
        /// </summary>
        public virtual void SetValues(uint[] values, int led)
        {
            if (values == null || led < 0 || led >= m_CountLED) return;
            for (var i = 0; i < m_Count && i / 32 < values.Length; i++)
                m_State[led, i] = (values[i / 32] & (1u << (i % 32))) != 0;
            Invalidate();
        }

        /// <summary>
        /// The same for 16-bit words (memory blocks read word by word): bit i % 16 of word i / 16
        /// lights lamp led of row i.
        /// </summary>
        public virtual void SetValues(ushort[] values, int led)
        {
            if (values == null || led < 0 || led >= m_CountLED) return;
            for (var i = 0; i < m_Count && i / 16 < values.Length; i++)
                m_State[led, i] = (values[i / 16] & (1 << (i % 16))) != 0;
            Invalidate();
        }

        /// <summary>
        /// The reverse of SetValues(value, led): bit i is set when lamp led of row i is lit (rows 0..31).
        /// </summary>
        public uint GetUintValue(int led)
        {
            uint value = 0;
            if (led < 0 || led >= m_CountLED) return value;
            for (var i = 0; i < m_Count && i < 32; i++)
                if (m_State[led, i]) value |= 1u << i;
            return value;
        }

        /// <summary>
        /// Draws a block panel: a frame in pen, the block name and title, then one row per visible
        /// circuit with its number, its lamps (brushes[row, 0] off, brushes[row, 1] on) and its
        /// label. The panel grows to fit; the brushes are disposed here.
        /// </summary>
        protected void DrawBlock(CZGBlock block, Graphics g, Pen pen, Brush[,] brushes)
        {
            try
            {
                if (block == null) return;
                g.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
                var y = 2;
                foreach (var text in new[] {block.Name + "(" + block.LZGBlock.Name + ")", block.LZGBlock.Title})
                {
                    var size = g.MeasureString((text ?? string.Empty).ToUpper(), Font);
                    g.DrawString((text ?? string.Empty).ToUpper(), Font, Brushes.Black, (Width - size.Width) / 2, y);
                    y += (int) size.Height + 1;
                }
                var len = (int) g.MeasureString("0", Font).Height;
                m_ledHeight = len + 1;
                m_firstLedYPos = y;
                var numberWidth = (int) g.MeasureString("000", Font).Width;
                for (var i = 0; i < m_Count; i++)
                {
                    if (!m_Visible[i]) continue;
                    g.DrawString((i + 1).ToString().PadLeft(3, ' '), Font, Brushes.Black, 0, y);
                    var x = numberWidth;
                    for (var j = 0; j < m_CountLED; j++)
                    {
                        g.FillEllipse(m_State[j, i] ? brushes[i, 1] : brushes[i, 0], x, y + 2, len - 4, len - 4);
                        g.DrawEllipse(Pens.Black, x, y + 2, len - 4, len - 4);
                        x += len + 1;
                    }
                    g.DrawString(m_Labels[i] ?? string.Empty, Font, Brushes.Black, x, y);
                    y += len + 1;
                }
                if (y > Height)
                {
                    Height = y;
                    ScrollPanel.Location = new Point(0, Height - ScrollPanel.Height);
                }
            }
            finally
            {
                foreach (Brush brush in brushes)
                    brush?.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        /// <summary>
        /// Draws each visible row: its lamps, then its label; the panel grows to fit.
        /// </summary>
        public virtual void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var len = (int) g.MeasureString("0", Font).Height;
            m_ledHeight = len + 1;
            var top = 2;
            m_firstLedYPos = top;
            var right = 0;
            for (var i = 0; i < m_Count; i++)
            {
                if (!m_Visible[i]) continue;
                var left = 2;
                for (var j = 0; j < m_CountLED; j++)
                {
                    using (Brush brush = new SolidBrush(m_State[j, i]
                        ? m_onColors[Math.Min(j, m_onColors.Length - 1)]
                        : m_offColors[Math.Min(j, m_offColors.Length - 1)]))
                        g.FillEllipse(brush, left, top + 2, len - 4, len - 4);
                    g.DrawEllipse(Pens.Black, left, top + 2, len - 4, len - 4);
                    left += len + 1;
                }
                var label = m_Labels[i] ?? string.Empty;
                g.DrawString(label, Font, Brushes.Black, left, top);
                right = Math.Max(right, left + (int) g.MeasureString(label, Font).Width);
                top += m_ledHeight;
            }
            if (right + SystemInformation.VerticalScrollBarWidth > Width)
                Width = right + SystemInformation.VerticalScrollBarWidth;
            if (top != Height)
            {
                Height = top;
                ScrollPanel.Location = new Point(0, Height - ScrollPanel.Height);
            }
        }

        /// <summary>
        /// Element i of values lights lamp led of row i.
        /// </summary>
        public virtual void SetValues(System.Collections.Generic.List<bool> values, int led)
        {
            if (led < 0 || led >= m_CountLED) return;
            for (var i = 0; i < values.Count && i < m_Count; i++)
                m_State[led, i] = values[i];
            Invalidate();
        }

        /// <summary>
        /// Height the panel takes once laid out: it is drawn once off screen, which sizes it.
        /// </summary>
        public int GetHeight()
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
                Draw(g);
            return Height;
        }
    }
}
