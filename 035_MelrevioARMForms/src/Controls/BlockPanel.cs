/*
 * Three comparers order CZGBlock items by PositionInCassette, by Address or by ReceptBlockNumber,
 * and each logs an error and reports equality when either argument is not a CZGBlock. BlockPanel
 * shows the circuits of one CZGBlock. Assigning the block fills the inherited label and on/off
 * colour arrays, one entry per circuit. The constructor widens the control to fit the block title.
 * Draw builds a pair of brushes per circuit and passes them, with a blue pen, to the inherited
 * DrawBlock. A resize invalidates the control so that it is repainted.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.ARMLib.Debug;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;
using System.Linq;

namespace Melrevio.ARMForms.Controls
{
    /// <summary>
    /// Класс сравнения блоков по номерам
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BlockComparerByNum<T> : IComparer<T>
    {
        #region IComparer<T> Members

        /// <summary>
        /// Orders blocks by PositionInCassette by subtracting one from the other, so positions 3
        /// and 5 give -2 and a sorts first. A null or non-CZGBlock argument is logged and treated
        /// as equal to the other item.
        /// </summary>
        int IComparer<T>.Compare(T a, T b)
        {

            if (!(a is CZGBlock) || !(b is CZGBlock))
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SPTypeError + "CZGBlocks.", Melrevio.ARMLib.Debug.DebugLevel.Error);
                return 0;
            }

            CZGBlock a1 = a as CZGBlock;
            CZGBlock b1 = b as CZGBlock;

            return a1.PositionInCassette - b1.PositionInCassette;

        }

        #endregion
    }

    /// <summary>
    /// Класс сравнения блоков по адресам
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BlockComparerByAddress<T> : IComparer<T>
    {
        #region IComparer<T> Members

        /// <summary>
        /// Works like the position comparer but uses Address; addresses 10 and 4 give 6, so b sorts
        /// first.
        /// </summary>
        int IComparer<T>.Compare(T a, T b)
        {

            if (!(a is CZGBlock) || !(b is CZGBlock))
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SPTypeError + "CZGBlocks.", Melrevio.ARMLib.Debug.DebugLevel.Error);
                return 0;
            }

            CZGBlock a1 = a as CZGBlock;            
            CZGBlock b1 = b as CZGBlock;
            
            return a1.Address - b1.Address;

        }

        #endregion
    }


    /// <summary>
    /// Класс сравнения блоков для вывода на панели
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RecBlockComparer<T> : IComparer<T>
    {


        #region IComparer<T> Members

        /// <summary>
        /// Sorts by ascending ReceptBlockNumber. A type mismatch is logged with the paint-block
        /// error text rather than the type-error text the other two comparers use.
        /// </summary>
        int IComparer<T>.Compare(T a, T b)
        {

            if (!(a is CZGBlock) || !(b is CZGBlock))
            {
                DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SPPaintBlockError + "CZGBlocks.", Melrevio.ARMLib.Debug.DebugLevel.Error);
                return 0;
            }

            CZGBlock a1 = a as CZGBlock;
            CZGBlock b1 = b as CZGBlock;
            
            return a1.ReceptBlockNumber - b1.ReceptBlockNumber;    
            
        
        }


        #endregion
    }


    public class BlockPanel : SignalsPanel1
    {
        #region private fields

        private CZGBlock m_czgBlock;
        #endregion
        #region public properties

        public CZGBlock CZGBlock
        {
            get
            {
                return m_czgBlock;
            }
            // Labels and colours are rebuilt only when a different block is assigned. Assigning
            // null keeps the previous arrays, and assigning the same block again does nothing.
            // Count is set before the colour arrays are sized from it.
            set
            {
                if (m_czgBlock != value)
                {
                    m_czgBlock = value;
                    if (m_czgBlock != null)
                    {
                        m_Labels = new string[m_czgBlock.Circuits.Count];
                        for (int n = 0; n < m_czgBlock.Circuits.Count; n++)
                            m_Labels[n] = m_czgBlock.Circuits[n].Name;
                        Count = m_czgBlock.Circuits.Count;
                        m_onColors = new Color[Count];
                        m_offColors = new Color[Count];
                        for (int i = 0; i < m_czgBlock.Circuits.Count; i++)
                        {
                            // && binds tighter than ||, so a circuit is green in any of three
                            // cases. First, the block has a positive ReceptBlockNumber and the
                            // circuit's 8-circuit group is of Recept type; circuit 10, for
                            // example, is in group 10/8 = 1. Second, the LZG block has the name
                            // tested here. Third, some protection of the block owner's owner uses
                            // this circuit as its OnOffIndicationVD. Every other circuit is red.
                            if (m_czgBlock.ReceptBlockNumber > 0 && m_czgBlock.LZGBlock.GetBlock8Type(i / 8) == Block8Type.Recept ||
                                m_czgBlock.LZGBlock.Name.Trim().ToUpper().Equals("ЭS2112") ||
                                m_czgBlock.Owner.Owner.ProtectList.FirstOrDefault(prot => prot.OnOffIndicationVD != null && prot.OnOffIndicationVD == m_czgBlock.Circuits[i])!=null)
                            {
                                m_onColors[i] = Color.LightGreen;
                                m_offColors[i] = Color.Green;
                            }
                            else
                            {
                                m_onColors[i] = Color.Red;
                                m_offColors[i] = Color.Maroon;
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #region constructors and destructors

        /// <summary>
        /// czgBlock must not be null, because its LZGBlock title is read straight after assignment.
        /// The width only grows to fit the upper-cased title and never shrinks.
        /// </summary>
        public BlockPanel(CZGBlock czgBlock)
        {
            this.CZGBlock = czgBlock;
            this.Resize += new EventHandler(BlockPanel_Resize);

            //Расчитываем размеры и шрифты
            string str = m_czgBlock.LZGBlock.Title;
            using (Graphics g = this.CreateGraphics())
            {
                int width = (int)g.MeasureString(str.ToUpper(), this.Font).Width;
                if (this.Width < width)
                    this.Width = width;
            } 
        }

        /// <summary>
        /// Invalidating on every resize makes the whole panel repaint at its new size.
        /// </summary>
        void BlockPanel_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        #endregion
        #region public methods

        public override void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            //Создаем
            Brush[,] brush = new Brush[Count, 2];
            for (int i = 0; i < Count; i++)
            {
                // In the second dimension, index 0 holds the off brush and index 1 the on brush,
                // one pair per circuit, in the same order as the colour arrays.
                brush[i, 0] = new SolidBrush(m_offColors[i]);
                brush[i, 1] = new SolidBrush(m_onColors[i]);
            }
            using (Pen pen = new Pen(System.Drawing.Color.Blue, 1.65f))
            {
                DrawBlock(m_czgBlock, g, pen, brush);
            }
        }

        /// <summary>
        /// Base disposal runs first, and then the block reference is dropped.
        /// </summary>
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
