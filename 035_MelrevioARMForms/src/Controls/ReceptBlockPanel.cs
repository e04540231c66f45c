/*
 * Prepares a block's circuits for display with Recept groups highlighted and leaves the drawing to
 * the inherited DrawBlock. Setting CZGBlock builds the labels, per-circuit colours and a
 * visibility flag for each circuit. Draw turns the colours into brush pairs and passes them, with
 * a 2-pixel blue pen, to DrawBlock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG;

using Melrevio.ARMLib.Debug;

using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Controls
{
	public class ReceptBlockPanel : SignalsPanel1
	{
        private CZGBlock m_czgBlock = null;
        public CZGBlock CZGBlock
        {
            get
            {
                return this.m_czgBlock;
            }
            set
            {
                if (this.m_czgBlock != value)
                {
                    this.m_czgBlock = value;

                    // Arrays are built only for a block with a recept number above zero; otherwise
                    // the inherited labels, colours and Count stay as they were.
                    if (m_czgBlock != null && this.m_czgBlock.ReceptBlockNumber > 0)
                    {
                        m_Labels = new string[this.m_czgBlock.Circuits.Count];
                        m_Visible = new bool[this.m_czgBlock.Circuits.Count];
                        
                        for (int index = 0; index < m_czgBlock.Circuits.Count; index++)
                            m_Labels[index] = this.m_czgBlock.Circuits[index].Name;

                        Count = m_czgBlock.Circuits.Count;

                        m_onColors = new Color[Count];
                        m_offColors = new Color[Count];

                        // перекраска для приемных экранов в другие цвета
                        for (int index = 0; index < m_czgBlock.Circuits.Count; index++)
                        {
                            // Recept circuits are green, but indexes 0 to 4 and every eighth index
                            // are hidden. Example: indexes 5 and 6 of group 0 and 8 to 14 of group
                            // 1 are visible, while 15 is not. Circuits outside Recept groups are
                            // red and always hidden.
                            if (this.m_czgBlock.LZGBlock.GetBlock8Type(index / 8) == Melrevio.CZGLib.LZG.Block8Type.Recept)
                            {
                                m_onColors[index] = Color.LightGreen;
                                m_offColors[index] = Color.Green;
                                if ((index + 1) % 8 == 0 || index < 5)
                                    m_Visible[index] = false;
                                else
                                    m_Visible[index] = true;
                            }
                            else
                            {
                                m_Visible[index] = false;
                                m_onColors[index] = Color.Red;
                                m_offColors[index] = Color.Maroon;
                            }

                        }                        
                    }
                }
            }
        }
        /// <summary>
        /// The block must not be null, since its LZG title widens the panel after the property is
        /// set.
        /// </summary>
        public ReceptBlockPanel(CZGBlock czgBlock)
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
          
			Brush[,] brShPens = new Brush[this.Count, 2];
			for(int Index=0; Index<Count; Index++)
			{
				brShPens[Index, 0] = new SolidBrush(this.m_offColors[Index]);
				brShPens[Index, 1] = new SolidBrush(this.m_onColors[Index]); 
			}
            // The pen lives only for the DrawBlock call; each brush pair holds the off colour at
            // [i,0] and the on colour at [i,1].
            using (Pen _pen = new Pen(Color.Blue, 2))
            {
                DrawBlock(this.m_czgBlock, g, _pen, brShPens);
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
