/*
 * Draws an underlined bold title, then optional column captions joined to their LED columns by
 * leader lines, then one row per visible data block. Each row shows a consecutive number, one
 * coloured circle per parameter and the block label. Draw reads state, colours, labels and
 * visibility held by the base class. It then grows Width and sets Height exactly to fit what it
 * drew, logging paint errors as warnings instead of throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Melrevio.ARMLib.Debug;
using Melrevio.Common;

namespace Melrevio.ARMForms.Controls
{
	/// <summary>
	/// Класс для індикації оперативної інформації.
	/// </summary>
    public class DigValuePanel : SignalsPanel1
    {
		#region [ поля ]
		/// <summary>
		/// Caption per LED column drawn above the rows; null means no caption area is drawn.
		/// </summary>
		private readonly string[] m_LEDCaptions;
		/// <summary>
		/// Bold underlined copy of the control font, owned by this control and freed in Dispose.
		/// </summary>
		private readonly Font m_TitleFont;
		private readonly string m_Title = string.Empty;
		#endregion

        #region [ консруктор ]
		/// <summary>
		/// Конструктор класа для відображення оперативної інформації
		/// </summary>
		/// <param name="count">Кількість блоків відображення данних</param>
		/// <param name="countled">Кількість відображуваних параметрів у кожній групі</param>
		/// <param name="oncolors">Колір ввімкненого сигналу</param>
		/// <param name="offcolors">Колір вимкненого сигналу</param>
		/// <param name="labels">Заголовки блоків відображення данних</param>
		/// <param name="title">Заголовок</param>
		/// <param name="ledcaptions">Заголовки параметрів (1..n)</param>
		/// <param name="visible">Видимість кожного з параметрів</param>
        public DigValuePanel(int count, int countled, Color[] oncolors, Color[] offcolors, string[] labels,
            string title, string[] ledcaptions, bool[] visible)
            : base(count, countled, oncolors, offcolors, labels)
        {
            m_Title = title;
            m_LEDCaptions = ledcaptions;
			// Draw reads m_Visible for every block index below Count, so it needs at least Count
			// entries.
			m_Visible = visible;
			// Ініціалізація шрифтів
			m_TitleFont = new Font(Font.FontFamily, Font.Size, FontStyle.Bold | FontStyle.Underline);
        }
        #endregion

		#region [ методи ]
		#region [ протексаватися ]
		/// <summary>
		/// Здійснює звільнення контрольованих об'єктів
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The font is freed whatever the disposing flag is, before the base class releases its
			// own resources.
			if (m_TitleFont != null) m_TitleFont.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region [ протектед віртуал ]
		/// <summary>
		/// Метод відображення на графічному об'єкті відповідного елементу управління.
		/// </summary>
		/// <param name="g">Графічний об'єкт</param>
		public override void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int left = 0;
            // One off brush (index 0) and one on brush (index 1) per LED column, rebuilt on every
            // paint.
            Brush[,] brushes = new Brush[m_CountLED, 2];
            for (int i = 0; i < m_CountLED; i++)
            {
                brushes[i, 0] = new SolidBrush(m_offColors[i]);
                brushes[i, 1] = new SolidBrush(m_onColors[i]);
            }

	        try
	        {
		        using (Brush Black = new SolidBrush(Color.Black))
		        {
			        string textTitle = m_Title;
			        SizeF sizeTextTitle = g.MeasureString(textTitle, m_TitleFont);
			        int top = 2;
			        g.DrawString(textTitle, m_TitleFont, Black, 2, top);


                       // Row height is the height of one digit; LED diameter (len minus 4) and row
                       // and column spacing (len plus 1) all derive from it.
                       int len = (int)g.MeasureString("0", Font).Height;

			        top += (int)sizeTextTitle.Height + 1;
			        int right = (int)sizeTextTitle.Width;

			        if (m_LEDCaptions != null)
			        {
				        for (int i = 0; i < m_LEDCaptions.Length; i++)
				        {
					        // Each caption gets an L-shaped leader: a short horizontal stroke
					        // ahead of its text, then a drop of len times (0.3 plus captions
					        // remaining). With len 15 and three captions, caption 0 drops to 49
					        // pixels while the captions fill 48, so the line ends just inside the
					        // first row.
					        g.DrawLine(Pens.Black, left + (int)((len + 1)*(i + 1.8)), top + len/2,
					                   left + (len + 1)*(i + 2), top + len/2);
					        g.DrawLine(Pens.Black, left + (int)((len + 1)*(i + 1.8)), top + len/2,
					                   left + (int)((len + 1)*(i + 1.8)), top + (int)(len*(.3 + m_LEDCaptions.Length - i)));
					        int x2 = left + (len + 1)*(i + 2);
					        // right tracks the widest drawn content so the panel can be widened to
					        // fit it.
					        right = Math.Max(right, (int)(g.MeasureString(
						                              m_LEDCaptions[i], Font).Width + x2));
					        g.DrawString(m_LEDCaptions[i], Font, Black, x2, top);
					        top += len + 1;
				        }
			        }
			        // Counts only visible rows, so numbers stay consecutive: with visibility
			        // {true, false, true}, blocks 0 and 2 are numbered 1 and 2.
			        var filteredCount = 0;
			        for (int i = 0; i < Count; i++)
			        {
				        if (m_Visible[i])
				        {
					        string s = Convert.ToString(filteredCount + 1);
					        s = s.PadLeft(3, ' ');
					        left = 0;
					        g.DrawString(s, Font, Black, left, top);

					        // LEDs start after the width of three digits, the space the padded row
					        // number takes.
					        left = Convert.ToInt32(g.MeasureString("000", Font).Width);
				            sizeTextTitle = g.MeasureString(m_Labels[i], Font);
					        for (int j = 0; j < m_CountLED; j++)
					        {
					            // m_State is indexed [LED, block]; true selects the on brush.
					            var brushe = m_State[j, i] ? brushes[j, 1] : brushes[j, 0];
					            g.FillEllipse(brushe, left, top + 2, len - 4, len - 4);
					            g.DrawEllipse(Pens.Black, left, top + 2, len - 4, len - 4);
						        left += len + 1;
					        }
				            g.DrawString(m_Labels[i], Font, Black, left, top);
					        top += len + 1;
					        filteredCount++;
					        if (right < left + (int)sizeTextTitle.Width)
						        right = left + (int)sizeTextTitle.Width;
				        }
			        }

			        // Width only grows, keeping room for a vertical scroll bar, while Height
			        // always follows the drawn content.
			        if (right + SystemInformation.VerticalScrollBarWidth > Width)
			        {
				        Width = right + SystemInformation.VerticalScrollBarWidth;
			        }
					if (top != Height)
					{
						Height = top;
						ScrollPanel.Location = new Point(0, Height - ScrollPanel.Height);
					}
		        }

	        }
	        catch (Exception ex)
		    {
				DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_SPPaintBlockError, ex, DebugLevel.Warning);
	        }
	        finally
	        {
		        // The brushes are created before the try, so they are freed here even when drawing
		        // fails.
		        for (int i = 0; i < m_CountLED; i++)
		        {
			        brushes[i, 0].Dispose();
			        brushes[i, 1].Dispose();
		        }
	        }
        }
		#endregion
		#endregion
	}
}
