/*
 * Shows a block's circuits as LED rows, like the other block panels, and lets the user toggle
 * circuit bits by clicking a row. Each resulting state is reported through
 * BlockStateChangeHandler. Mode decides what a click does: SetAction and SetBackAction flip bits
 * of m_CurrentState that the block's OutputEnableMask allows, SetFixation flips bits of the
 * block's own OutputFixMask, and ViewAction ignores clicks. Draw records a hit-test anchor for
 * each drawn row, which GetBitIndex searches on MouseDown, so clicks only work once the panel has
 * been painted. IMOS supplies the starting state in SetAction mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Melrevio.ARMLib.Debug;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.LZG;


using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Controls
{
    #region Делегаты

    /// <summary>
    /// Handler signature for BlockStateChangeHandler; the args carry the panel's bit state after a
    /// click.
    /// </summary>
    public delegate void BlockStateChangeEventHandler(object sender,
        BlockStateChangeEventArgs e);

    #endregion

    public class BlockStateChangeEventArgs : EventArgs
    {
        #region Переменные

        /// <summary>
        /// Bit mask with bit i for circuit i; MatrixBlockPanel sends its m_CurrentState here.
        /// </summary>
        public uint State;

        #endregion

        #region Конструкторы

        public BlockStateChangeEventArgs(uint state)
        {
            State = state;
        }

        #endregion
    }

    public class MatrixBlockPanel : BlockPanel
    {
        /// <summary>
        /// Holds one anchor point per drawn row, in the order the rows are drawn; the circuit
        /// index of each row is kept at the same position in m_LEDIndexes for hit testing.
        /// </summary>
        private readonly List<Point> m_LEDCoords = new List<Point>();
        private readonly List<int> m_LEDIndexes = new List<int>();
        /// <summary>
        /// Set after the first full paint; together with LenChanged it decides whether Draw adds
        /// anchors.
        /// </summary>
        private bool m_CoordsFilled;

        /// <summary>
        /// One bit per circuit index. Clicks in the Set modes change it, and Mode changes reset or
        /// reload it.
        /// </summary>
        private uint m_CurrentState;

        /// <summary>
        /// Set when the row height stored in Len changes, telling Draw to clear and rebuild both
        /// anchor lists.
        /// </summary>
        private bool LenChanged;
        private int _len;
        private CZGIMOS m_IMOS;
        private GraphMatrixMode m_Mode = GraphMatrixMode.None;

        /// <summary>
        /// The block must not be null, since its LZG title is read to widen the panel. Clicks are
        /// wired here but find nothing until Draw has filled the anchor lists.
        /// </summary>
        public MatrixBlockPanel(CZGBlock czgBlock) : base(czgBlock)
        {
            MouseDown += MatrixBlockPanel_MouseDown;
            
            string str = CZGBlock.LZGBlock.Title;
            using (Graphics g = CreateGraphics())
            {
                int l_x = (int) g.MeasureString(str.ToUpper(), Font).Width;
                if (Width < l_x) Width = l_x;
            }
        }

        public CZGIMOS IMOS
        {
            get { return m_IMOS; }
            // The state is reloaded from this block's IMOS matrix row only in SetAction mode.
            // Otherwise, or when null is assigned, m_CurrentState is left as is, and SetValues is
            // not called here.
            set
            {
                m_IMOS = value;
                if (m_Mode == GraphMatrixMode.SetAction && m_IMOS != null)
                    m_CurrentState = m_IMOS.MatrixRow[CZGBlock].OutputBits;
            }
        }

        public uint CurrentState
        {
            get { return m_CurrentState; }
        }

        public GraphMatrixMode Mode
        {
            get { return m_Mode; }
            // SetAction loads the IMOS row's OutputBits when an IMOS is set, and the view modes
            // and SetFixation clear the state to zero. Other modes, such as SetBackAction, keep
            // it. The result goes to SetValues; assigning the current mode again does nothing.
            set
            {
                if (m_Mode != value)
                {
                    m_Mode = value;

                    switch (m_Mode)
                    {
                        case GraphMatrixMode.SetAction:
                            if (m_IMOS != null)
                                m_CurrentState = m_IMOS.MatrixRow[CZGBlock].OutputBits;
                            break;
                        case GraphMatrixMode.ViewAction:
                        case GraphMatrixMode.ViewBackAction:
                        case GraphMatrixMode.SetFixation:
                            m_CurrentState = 0;
                            break;
                    }
                    SetValues(m_CurrentState, 0);
                }
            }
        }

        /// <summary>
        /// Row height in pixels, set by Draw from the font; it also sizes the hit box in
        /// GetBitIndex.
        /// </summary>
        private int Len
        {
            get
            {
                return _len;
            }
            set
            {
                if (_len != value)
                {
                    _len = value;
                    LenChanged = true;
                }
            }
        }

        /// <summary>
        /// Returns the circuit index of the first anchor lying right of and below the click, within
        /// a box 2*_len-4 wide and _len-2 high; returns -1 when none does. Example: with _len 13, a
        /// click at (40, 100) matches an anchor with X from 40 to 62 and Y from 100 to 111.
        /// </summary>
        private int GetBitIndex(int x, int y)
        {
            for (int i = 0; i < m_LEDCoords.Count; i++)
                if (m_LEDCoords[i].X >= x && m_LEDCoords[i].X <= x + 2 * _len-4 &&
                    m_LEDCoords[i].Y >= y && m_LEDCoords[i].Y <= y + _len-2)
                    return m_LEDIndexes[i];

            return -1;
        }

        private void MatrixBlockPanel_MouseDown(object sender, MouseEventArgs e)
        {
            int bitIndex = GetBitIndex(e.X, e.Y);
            // Any hit outside ViewAction raises BlockStateChange with m_CurrentState, even when
            // the bit was not enabled or the mode changed nothing.
            if (bitIndex >= 0 && Mode != GraphMatrixMode.ViewAction)
            {
                switch (Mode)
                {
                    case GraphMatrixMode.SetAction:
                    case GraphMatrixMode.SetBackAction:
                        // Only bits set in OutputEnableMask can be toggled. Example: with state
                        // 0b0101 and bit 2 enabled, a click on circuit 2 clears it, giving 0b0001,
                        // and SetValues then updates the LEDs.
                        if ((CZGBlock.OutputEnableMask & (1 << bitIndex)) > 0)
                        {
                            if ((m_CurrentState & (1 << bitIndex)) > 0)
                                m_CurrentState &= ~(UInt32)(1 << bitIndex);
                            else
                                m_CurrentState |= (UInt32)(1 << bitIndex);
                            SetValues(CurrentState, 0);
                        }
                        break;
                    case GraphMatrixMode.SetFixation:
                        // This writes into the block object's OutputFixMask, not into
                        // m_CurrentState; Invalidate repaints the yellow fixation halos.
                        if ((CZGBlock.OutputFixMask & (1 << bitIndex)) > 0)
                            CZGBlock.OutputFixMask &= ~(UInt32)(1 << bitIndex);
                        else
                            CZGBlock.OutputFixMask |= (UInt32)(1 << bitIndex);
                        Invalidate();
                        break;
                }
                OnBlockStateChange(new BlockStateChangeEventArgs(m_CurrentState));
            }
        }

        /// <summary>
        /// Raised after each click on a drawn row outside ViewAction.
        /// </summary>
        public event BlockStateChangeEventHandler BlockStateChangeHandler;

        private void OnBlockStateChange(BlockStateChangeEventArgs e)
        {
            if (BlockStateChangeHandler != null)
                BlockStateChangeHandler(this, e);
        }

        public override void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            int pos_x = 0, pos_y = 0;

            Brush[,] brShPens = new Brush[Count, 2];
            for (int Index = 0; Index < Count; Index++)
            {
                brShPens[Index, 0] = new SolidBrush(m_offColors[Index]);
                brShPens[Index, 1] = new SolidBrush(m_onColors[Index]);
            }
            try
            {
                Brush brBl = Brushes.Black;
                g.DrawRectangle(Pens.Gray, 1, 1, Width - 2, Height - 2);

                string str = CZGBlock.Name.ToUpper() + "(" + CZGBlock.LZGBlock.Name + ")";
                SizeF strSize = g.MeasureString(str, Font);

                pos_y = 2;
                g.DrawString(str.ToUpper(), Font, brBl, (Width - strSize.Width)/2, pos_y);

                pos_y += ((int) strSize.Height + 1);

                // Название блока
                str = CZGBlock.LZGBlock.Title;
                strSize = g.MeasureString(str.ToUpper(), Font);
                g.DrawString(str.ToUpper(), Font, brBl, (Width - strSize.Width)/2, pos_y);

                pos_y += ((int) strSize.Height + 1);

                int rect_size = (int) g.MeasureString("0", Font).Height; // размер светодиода 
                int ledWh = rect_size - 4; // размер светодиода белого цвета 

                // Storing the font-derived row height here marks the anchors stale when it
                // changes; the lists are then cleared before the loop refills them.
                Len = rect_size;
                if (LenChanged) { m_LEDCoords.Clear(); m_LEDIndexes.Clear(); }

                int receptBlockCounter = 0;
                bool bAddInterval = false;

                for (int Index = 0; Index < Count; Index++)
                {
                    bool joystickecept = false;

                    // Recept groups use the same rules as DiagnosticBlockPanel. With several
                    // recept blocks, the first five circuits leave blank rows, and every eighth
                    // circuit is hidden. The two named LZG blocks hide and space further rows.
                    // Hidden rows get no anchor, so they cannot be clicked.
                    if (CZGBlock.ReceptBlockNumber > 0 &&
                        CZGBlock.LZGBlock.GetBlock8Type(Index/8) ==
                        Block8Type.Recept)
                    {
                        joystickecept = true;

                        if ((Index + 1)%8 == 0 || Index < 5)
                        {
                            receptBlockCounter++;

                            if (CZGBlock.ReceptBlockNumber > 1 && Index < 5)
                            {
                                pos_y += (rect_size + 1);
                                bAddInterval = true;
                                continue;
                            }
                            if (!(CZGBlock.ReceptBlockNumber == 1 && Index < 5) && (Index + 1)%8 == 0)
                            {
                                continue;
                            }
                        }
                        else if (Index == 5 &&
                                 !(CZGBlock.LZGBlock.Name.ToUpper().Trim().Equals("ЭI2180") ||
                                   CZGBlock.LZGBlock.Name.ToUpper().Trim().Equals("ЭI2230")))
                        {
                            pos_y += (rect_size + 1)*5;
                        }
                        else if (CZGBlock.LZGBlock.Name.ToUpper().Trim().Equals("ЭI2180"))
                        {
                            if (Index < 8)
                            {
                                continue;
                            }
                            if (Index == 14)
                            {
                                pos_y += (rect_size + 1)*5;
                                continue;
                            }
                        }
                        else if (CZGBlock.LZGBlock.Name.ToUpper().Trim().Equals("ЭI2230"))
                        {
                            if (Index == 12)
                            {
                                pos_y += (rect_size + 1) * 5;
                                continue;
                            }
                            if (Index > 12 && Index < 16)
                            {
                                continue;
                            }
                        }
                    }

                    // A blank row precedes index 0, each run of 16 outside Recept groups, and the
                    // first row after the leading recept gaps.
                    if (((!joystickecept && (Index%16) == 0) || Index == 0) || (bAddInterval))
                    {
                        pos_y += (rect_size + 1);
                        bAddInterval = false;
                    }

                    string temp_str = Convert.ToString(Index + 1);
                    temp_str = temp_str.PadLeft(3, ' ');

                    pos_x = 0;
                    if (!joystickecept)
                        g.DrawString(temp_str, Font, brBl, pos_x, pos_y);
                    pos_x = Convert.ToInt32(g.MeasureString("000", Font).Width);

                    for (int ledIndex = 0; ledIndex < m_CountLED; ledIndex++)
                    {
                        Brush sbr = m_State[ledIndex, Index] ? brShPens[Index, 1] : brShPens[Index, 0];

                        // Fixed circuits, whose bit is set in OutputFixMask, get a yellow halo;
                        // unlike DiagnosticBlockPanel, active LEDs are not crossed out.
                        if (((CZGBlock.OutputFixMask >> Index) & 0x01) == 0x00)
                        {
                            g.FillEllipse(sbr, pos_x, pos_y + 2, ledWh, ledWh);
                            g.DrawEllipse(Pens.Black, pos_x, pos_y + 2, ledWh, ledWh);
                        }
                        else
                        {
                            g.FillEllipse(Brushes.Yellow, pos_x - 2, pos_y - 0, rect_size, rect_size);
                            g.FillEllipse(sbr, pos_x, pos_y + 2, ledWh, ledWh);
                        }

                        pos_x += (rect_size + 1);
                    }
                    // Anchors are added only on the first paint or after a size change, so
                    // repaints do not add duplicates. Rows hidden by "continue" get no anchor, so
                    // each anchor is stored with its circuit index.
                    if (!m_CoordsFilled || LenChanged)
                    {
                        // The anchor sits 2 pixels into the label column and level with the LED's
                        // bottom edge. GetBitIndex matches clicks up to 2*_len-4 pixels left of it
                        // and _len-2 pixels above it.
                        m_LEDCoords.Add(new Point(pos_x + 2, pos_y + 2 + ledWh));
                        m_LEDIndexes.Add(Index);
                    }

                    g.DrawString(m_Labels[Index], Font, brBl, pos_x, pos_y);
                    pos_y += (rect_size + 1);
                }
                // Both flags are updated only after the whole loop, so every row drawn in this
                // pass gets its anchor.
                m_CoordsFilled = true;
                LenChanged = false;

                // The panel only grows, and ScrollPanel is kept at its bottom edge.
                if (pos_y > Height)
                {
                    Height = pos_y;
                    ScrollPanel.Location = new Point(0, Height - ScrollPanel.Height);
                }
            }
            catch (Exception e)
            {
                // Drawing errors are logged at Error level; the finally block still frees the
                // brushes.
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
        /// Clearing the anchor coordinates after base disposal leaves GetBitIndex with nothing to
        /// match.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            //подбирать выделение при разрушении класса
            m_LEDCoords.Clear();
        }
    }
}
