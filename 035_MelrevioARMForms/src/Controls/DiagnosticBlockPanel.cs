/*
 * Draws a block's circuits as a column of LED rows with labels under a two-line header. Setting
 * CZGBlock fills the label and colour arrays and the inherited Count, so Draw can rely on arrays
 * sized to the circuit count. The constructor then widens the panel to fit the block title. Draw
 * shows one LED per m_CountLED entry, read from the inherited m_State. It hides or spaces rows
 * inside Recept groups and grows the panel height to fit what it drew.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;

using Melrevio.ARMLib.Debug;

using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Controls
{
	public class DiagnosticBlockPanel : SignalsPanel1
	{
        private CZGBlock m_czgBlock = null;
        public CZGBlock CZGBlock
        {
            get
            {
                return this.m_czgBlock;
            }
            // The setter rebuilds only when a different block is assigned. Assigning null clears
            // the reference but leaves the previous labels, colours and Count as they were.
            set
            {
                if (this.m_czgBlock != value)
                {
                    this.m_czgBlock = value;

                    if (m_czgBlock != null)
                    {
                        m_Labels = new string[this.m_czgBlock.Circuits.Count];
                        for (int index = 0; index < m_czgBlock.Circuits.Count; index++)
                            m_Labels[index] = this.m_czgBlock.Circuits[index].Name;

                        Count = m_czgBlock.Circuits.Count;

                        // One on/off colour pair per circuit; the lengths must match Count, since
                        // Draw builds one brush pair per entry.
                        m_onColors = new Color[Count];
                        m_offColors = new Color[Count];

                        // перекраска для шесть экранов в другие цвета
                        for (int index = 0; index < m_czgBlock.Circuits.Count; index++)
                        {
                            // Because && binds tighter than ||, a circuit turns green in two
                            // cases. The first is when the block has a recept number and its group
                            // of eight (index / 8) is a Recept group; index 13, for example,
                            // checks group 1. The second is when the block's trimmed, upper-cased
                            // LZG name equals the literal, which turns every circuit green.
                            if (this.m_czgBlock.ReceptBlockNumber > 0 
                                && this.m_czgBlock.LZGBlock.GetBlock8Type(index/8) ==
                                CZGLib.LZG.Block8Type.Recept
                                ||
                                this.m_czgBlock.LZGBlock.Name.Trim().ToUpper().Equals("ЭS2112")
                                )
                            {
                                m_onColors[index] = Color.LightGreen;
                                m_offColors[index] = Color.Green;
                            }
                            else
                            {
                                m_onColors[index] = Color.Red;
                                m_offColors[index] = Color.Maroon;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The block must not be null: its LZG title is read right after the property is set. The
        /// panel only widens to fit the upper-cased title and never shrinks.
        /// </summary>
        public DiagnosticBlockPanel(CZGBlock czgBlock)
		{
			this.CZGBlock = czgBlock;

			string str = this.m_czgBlock.LZGBlock.Title;
            using (Graphics g = this.CreateGraphics())
            {
                int l_x = (int)g.MeasureString(str.ToUpper(), this.Font).Width;
                if (this.Width < l_x) this.Width = l_x;
            }
		}

		public override void Draw(Graphics g)
		{
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            
            int pos_x = 0, pos_y = 0;
            
            // Brushes are built fresh on each paint: [i,0] from the off colour and [i,1] from the
            // on colour. The finally block disposes them even when drawing throws.
            Brush[,] brShPens = new Brush[this.Count, 2];
			for(int Index=0; Index<Count; Index++)
			{
				brShPens[Index, 0] = new SolidBrush(this.m_offColors[Index]);
				brShPens[Index, 1] = new SolidBrush(this.m_onColors[Index]); 
			}

            try
            {
                Brush brBl = Brushes.Black;
                g.DrawRectangle(Pens.Gray, 1, 1, this.Width-2, this.Height-2);

                string str = this.m_czgBlock.Name.ToUpper() + "(" + this.m_czgBlock.LZGBlock.Name + ")";
                SizeF strSize = g.MeasureString(str, this.Font);

                pos_y = 2;
                g.DrawString(str.ToUpper(), this.Font, brBl, (this.Width - strSize.Width) / 2, pos_y);
                
                pos_y += ((int)strSize.Height + 1);

                // Название блока
                str = m_czgBlock.LZGBlock.Title;
                strSize = g.MeasureString(str.ToUpper(), this.Font);
                g.DrawString(str.ToUpper(), this.Font, brBl, (this.Width - strSize.Width) / 2, pos_y);

                pos_y += ((int)strSize.Height + 1);

                // Example: a 13-pixel font gives rect_size 13, LEDs 9 pixels wide (ledWh) and rows
                // 14 pixels apart.
                int rect_size = (int)g.MeasureString("0", this.Font).Height;	 // размер светодиода 
                int ledWh = rect_size - 4;	// размер светодиода белого цвета 

                int receptBlockCounter = 0;
                bool bAddInterval = false;
                for (int Index = 0; Index < Count; Index++)
                {         
                    bool joystickecept = false;

                    // Only circuits in a Recept group of a block with a recept number get the
                    // special layout below, and they are drawn without a row number.
                    if (this.m_czgBlock.ReceptBlockNumber > 0 && 
                        this.m_czgBlock.LZGBlock.GetBlock8Type(Index / 8) ==
                        CZGLib.LZG.Block8Type.Recept)
                    {
                        joystickecept = true;

                        // In Recept groups the first five circuits and every eighth circuit (index
                        // 7, 15, 23, ...) are special. With more than one recept block, each of
                        // the first five leaves an empty row and is not drawn; with exactly one
                        // they are drawn as normal rows. Every eighth circuit is skipped with no
                        // space left.
                        if ((Index + 1)%8 == 0 || Index < 5)
                        {
                            receptBlockCounter++;

                            if (this.m_czgBlock.ReceptBlockNumber > 1 && Index < 5)
                            {                 
                                pos_y += (rect_size + 1);
                                bAddInterval = true;
                                continue;
                            }
                            if (!(this.m_czgBlock.ReceptBlockNumber == 1 && Index < 5) && (Index + 1) % 8 == 0)
                            {
                                continue;
                            }
                        }
                        else if (Index == 5 &&
                                 !(this.m_czgBlock.LZGBlock.Name.ToUpper().Trim().Equals("ЭI2180") ||
                                   this.m_czgBlock.LZGBlock.Name.ToUpper().Trim().Equals("ЭI2230")))
                        {
                            pos_y += (rect_size + 1) * 5;
                        }
                        else if (this.m_czgBlock.LZGBlock.Name.ToUpper().Trim().Equals("ЭI2180"))
                        {
                            if (Index < 8)
                            {
                                continue;
                            }
                            if (Index == 14)
                            {
                                pos_y += (rect_size + 1) * 5;
                                continue;
                            }
                        }
                        else if (this.m_czgBlock.LZGBlock.Name.ToUpper().Trim().Equals("ЭI2230"))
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

                    // An extra blank row goes before index 0 and before each run of 16 outside
                    // Recept groups (index 16, 32, ...). One also goes before the first row drawn
                    // after the leading recept gaps set bAddInterval.
                    if (((!joystickecept && (Index % 16) == 0) || Index == 0) || (bAddInterval))
                    {
                        pos_y += (rect_size + 1);
                        bAddInterval = false;
                    }

                    string temp_str = Convert.ToString(Index + 1);
					temp_str = temp_str.PadLeft(3, ' ');

                    pos_x = 0;
                    if (!joystickecept)
                        g.DrawString(temp_str, this.Font, brBl, pos_x, pos_y);
                    // pos_x always moves past a three-digit column, so unnumbered Recept rows line
                    // up with numbered ones.
                    pos_x = Convert.ToInt32(g.MeasureString("000", this.Font).Width);
                    
					for (int ledIndex = 0; ledIndex < this.m_CountLED; ledIndex++)
					{
						Brush sbr = this.m_State[ledIndex, Index] ? brShPens[Index, 1] : brShPens[Index, 0];

						// A set bit in the block's OutputFixMask marks the circuit as fixed: its
						// LED gets a full-row yellow halo behind it instead of a black outline.
						if (((this.m_czgBlock.OutputFixMask >> Index) & 0x01) == 0x00)
						{
							g.FillEllipse(sbr, pos_x, pos_y + 2, ledWh, ledWh);
							g.DrawEllipse(Pens.Black, pos_x, pos_y + 2, ledWh, ledWh);
						}
						else
						{
							g.FillEllipse(Brushes.Yellow, pos_x - 2, pos_y - 0, rect_size, rect_size);
							g.FillEllipse(sbr, pos_x, pos_y + 2, ledWh, ledWh);
						}
                        // An active LED is also crossed with two black diagonals spanning the row
                        // height.
                        if (this.m_State[ledIndex, Index])
                        {
                            g.DrawLine(Pens.Black, pos_x -1, pos_y + 1, pos_x + rect_size-3, pos_y + rect_size - 1);
                            g.DrawLine(Pens.Black, pos_x + rect_size-3, pos_y + 1, pos_x -1, pos_y + rect_size - 1);
                        }

                        pos_x += (rect_size + 1);
					}
                    g.DrawString(this.m_Labels[Index], this.Font, brBl, pos_x, pos_y);
                    pos_y += (rect_size + 1);
                }

                // The panel only grows: if the rows run past the current height, it is enlarged
                // and ScrollPanel is moved to the new bottom edge.
                if (pos_y > this.Height)
                {
                    this.Height = pos_y;
                    ScrollPanel.Location = new Point(0, this.Height - ScrollPanel.Height);
                }
            }
            catch (Exception e)
            {
                // Drawing errors are logged at Error level instead of reaching the paint caller.
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SPPaintBlockError, e, DebugLevel.Error);
            }
			finally
			{
				for(int Index=0; Index<Count; Index++)
				{
					brShPens[Index, 0].Dispose();
					brShPens[Index, 1].Dispose();
				}
			}
		}

        /// <summary>
        /// After base disposal, the block reference is dropped so the panel no longer holds the
        /// block object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            //подбирать выделение при разрушении класса
            this.m_czgBlock = null;
        }
    }
}
