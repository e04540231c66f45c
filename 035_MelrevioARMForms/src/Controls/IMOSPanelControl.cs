/*
 * Extends the LED panel so rows can be clicked to select elements of a CZGMatrix. Selection is a
 * bitset of 32-bit words, one bit per element index, sized when the matrix is assigned. A click
 * toggles a bit, passes the bitset to SetValues and raises IMOSStateChangeHandler with the element
 * and its new state. Draw repeats the base layout and records one hit point per visible row for
 * the click handler to search, so clicks do nothing before the first paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.Common;
using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Controls
{
	/// <summary>
	/// Аргументи події зміни стану світлодіода
	/// </summary>
	public class IMOSStateChangeEventArgs : EventArgs
	{
		/// <summary>
		/// ЧЕМ
		/// </summary>
		public CZGIMOS IMOS;

		/// <summary>
		/// Стан світлодіода
		/// </summary>
		public bool State;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="imos">ЧЕМ</param>
		/// <param name="state">Стан</param>
		public IMOSStateChangeEventArgs(CZGIMOS imos, bool state)
		{
			IMOS = imos;
			State = state;
		}
	}



	/// <summary>
	/// Панель для доступу до МІС
	/// </summary>
    public class IMOSPanel : DigValuePanel
    {
		#region [ поля ]
	    /// <summary>
	    /// One point per visible row, just right of its last LED; its list position is the row's
	    /// position among visible rows.
	    /// </summary>
	    private readonly List<Point> m_LEDCoords = new List<Point>();
		/// <summary>
		/// These private fields are separate from the base fields of the same names and are set
		/// again in the constructor.
		/// </summary>
		private readonly string[] m_LEDCaptions;
		private readonly Font m_TitleFont;
		private readonly string m_Title = string.Empty;
	    private bool m_CoordsFilled;
		private CZGMatrix m_CZGMatrix;
		/// <summary>
		/// Selection bitset: element n is bit n % 32 of word n / 32.
		/// </summary>
		private uint[] m_CurrentState;
	    private GraphMatrixMode m_Mode = GraphMatrixMode.None;
		private bool LenChanged;
		private int _len;
		#endregion

		#region [ проперці ]
		/// <summary>
		/// Об'єкт CZGMatrix
		/// </summary>
		public CZGMatrix CZGMatrix
		{
			get { return m_CZGMatrix; }
			set
			{
				if (m_CZGMatrix != value)
				{
					m_CZGMatrix = value;
					if (m_CZGMatrix != null)
						m_CurrentState = new uint[(m_CZGMatrix.Count%32 == 0) ? m_CZGMatrix.Count/32 : m_CZGMatrix.Count/32 + 1];
				}
			}
		}

		/// <summary>
		/// Список активних МІС
		/// </summary>
		public List<CZGIMOS> ActiveIMOSs
		{
			get
			{
				// bitindex advances for every bit, set or not, so it equals word times 32 plus
				// bit.
				var bitindex = 0;
				var result = new List<CZGIMOS>();
				foreach (var dword in m_CurrentState)
				{
					for (var i = 0; i < 32; i++)
					{
						if ((dword & (0x1 << i)) > 0) result.Add(m_CZGMatrix[bitindex]);
						bitindex++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Режим роботи
		/// </summary>
		public GraphMatrixMode Mode
		{
			get { return m_Mode; }
			set
			{
				if (m_Mode != value)
				{
					m_Mode = value;
					// A mode change clears every selection and pushes the empty bitset, so
					// selections never carry over between modes.
					for (var i = 0; i < m_CurrentState.Length; i++) m_CurrentState[i] = 0;
					SetValues(m_CurrentState, 0);
				}
			}
		}

		/// <summary>
		/// Row height from the last paint; a different value raises LenChanged so Draw rebuilds the
		/// hit points.
		/// </summary>
		private int Len
		{
			get { return _len; }
			set
			{
				if (_len != value)
				{
					_len = value;
					LenChanged = true;
				}
			}
		}
		#endregion
		#region [ конструктор ]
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
        public IMOSPanel(CZGMatrix czgMatrix, int count, int countled, Color[] oncolors, Color[] offcolors, string[] labels,
            string title, string[] ledcaptions, bool[] visible)
            : base(count, countled, oncolors, offcolors, labels, title, ledcaptions, visible) 
        {
	        // Set through the property so the selection bitset is allocated for the matrix.
	        CZGMatrix = czgMatrix;
            m_Title = title;
            m_LEDCaptions = ledcaptions;
			m_Visible = visible;
			// Ініціалізація шрифтів
	        m_TitleFont = new Font(Font.FontFamily, Font.Size, FontStyle.Bold | FontStyle.Underline);
			MouseDown += IMOSPanel_MouseDown;
        }
		#endregion
		#region [ methods ]

		#region [ private ]
		private void OnIMOSStateChangeHandler(IMOSStateChangeEventArgs e)
		{
			if (IMOSStateChangeHandler != null)
				IMOSStateChangeHandler(this, e);
		}

		private CZGIMOS GetIMOSByMouseXY(int x, int y)
		{
			for (var i = 0; i < m_LEDCoords.Count; i++)
			{
				// A click hits when it lies up to 2·len−4 left of and len−2 above the stored
				// point. With len 15 and a point at (62, 40), x from 36 to 62 and y from 27 to 40
				// hit.
				if (m_LEDCoords[i].X >= x && m_LEDCoords[i].X <= x + 2*_len - 4 && m_LEDCoords[i].Y >= y && m_LEDCoords[i].Y <= y + _len - 2)
					return m_CZGMatrix.GetElement(i);
			}
			return null;
		}

		private void IMOSPanel_MouseDown(object sender, MouseEventArgs e)
		{
			var imos = GetIMOSByMouseXY(e.X, e.Y);
			if (imos == null) return;
			if (Mode == GraphMatrixMode.SetFixation || Mode == GraphMatrixMode.ViewBackAction) return;
			if (Mode == GraphMatrixMode.SetAction)
				for (var i = 0; i < m_CurrentState.Length; i++) m_CurrentState[i] = 0;
			// Element index 37 maps to bit 5 of word 1.
			var index = imos.Index % 32;
			var ind = imos.Index/32;
			var par = m_CurrentState[ind];
			var flag = false;

			// A set bit is cleared and the event reports false; a clear bit is set and the event
			// reports true.
			if ((par & (0x1 << index)) != 0)
				m_CurrentState[ind] = par & ~((uint)(1 << index));
			else
			{
				m_CurrentState[ind] = par | ((uint)(1 << index));
				flag = true;
			}
			SetValues(m_CurrentState, 0);
			OnIMOSStateChangeHandler(new IMOSStateChangeEventArgs(imos, flag));
		}

		#endregion


		#region [ private Protected override void Dispose(bool disposing) ]
		/// <summary>
		/// Здійснює звільнення контрольованих об'єктів
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_TitleFont != null) m_TitleFont.Dispose();
			base.Dispose(disposing);
		}
		#endregion


		#region [ public virtual void Draw(Graphics g) ]
		/// <summary>
		/// Метод відображення на графічному об'єкті відповідного елементу управління.
		/// </summary>
		/// <param name="g">Графічний об'єкт</param>
		public override void Draw(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			var left = 0;
			var brushes = new Brush[m_CountLED, 2];
			for (var i = 0; i < m_CountLED; i++)
			{
				brushes[i, 0] = new SolidBrush(m_offColors[i]);
				brushes[i, 1] = new SolidBrush(m_onColors[i]);
			}

			try
			{
				using (Brush Black = new SolidBrush(Color.Black))
				{
					var textTitle = m_Title;
					var sizeTextTitle = g.MeasureString(textTitle, m_TitleFont);
					var top = 2;
					g.DrawString(textTitle, m_TitleFont, Black, 2, top);


					var len = (int) g.MeasureString("0", Font).Height;
					// A changed font height flags LenChanged, and the hit points from the old
					// layout are dropped.
					Len = len;
					if (LenChanged) m_LEDCoords.Clear();


					top += (int) sizeTextTitle.Height + 1;

					if (m_LEDCaptions != null)
					{
						for (var i = 0; i < m_LEDCaptions.Length; i++)
						{
							g.DrawLine(Pens.Black, left + (int) ((len + 1)*(i + 1.8)), top + len/2,
							           left + (len + 1)*(i + 2), top + len/2);
							g.DrawLine(Pens.Black, left + (int) ((len + 1)*(i + 1.8)), top + len/2,
							           left + (int) ((len + 1)*(i + 1.8)), top + (int) (len*(.3 + m_LEDCaptions.Length - i)));
							g.DrawString(m_LEDCaptions[i], Font, Black, left + (len + 1)*(i + 2), top);
							top += len + 1;
						}
					}
					var filteredCount = 0;
					for (var i = 0; i < Count; i++)
					{
						if (m_Visible[i])
						{
							var s = Convert.ToString(filteredCount + 1);
							s = s.PadLeft(3, ' ');
							left = 0;
							g.DrawString(s, Font, Black, left, top);

							left = Convert.ToInt32(g.MeasureString("000", Font).Width);
							for (var j = 0; j < m_CountLED; j++)
							{
								var brushe = m_State[j, i] ? brushes[j, 1] : brushes[j, 0];
								g.FillEllipse(brushe, left, top + 2, len - 4, len - 4);
								g.DrawEllipse(Pens.Black, left, top + 2, len - 4, len - 4);
								left += len + 1;
							}
							// Points are appended only on the first paint or after the row height
							// changed, 2 pixels right of the last LED at its bottom edge.
							if (!m_CoordsFilled || LenChanged)
								m_LEDCoords.Add(new Point(left + 2, top + 2 + (len - 4)));
							g.DrawString(m_Labels[i], Font, Black, left, top);
							top += len + 1;
							filteredCount++;
						}
					}
					// Resetting both flags after the loop stops later paints from appending
					// duplicate points.
					m_CoordsFilled = true;
					LenChanged = false;

					// Unlike the base, Width is left unchanged; only Height follows the drawn
					// content.
					if (top != Height)
					{
						Height = top;
						ScrollPanel.Location = new Point(0, Height - ScrollPanel.Height);
					}
				}
			}
			catch (Exception ex)
			{
				DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_SPPaintBlockError, ex, DebugLevel.Warning);
			}
			finally
			{
				for (var i = 0; i < m_CountLED; i++)
				{
					brushes[i, 0].Dispose();
					brushes[i, 1].Dispose();
				}
			}
		}
		#endregion



		#endregion

		#region [ events ]

		#region [ IMOSStateChangeHandler ] (event)

		/// <summary>
		/// Подія зміни стану МІС
		/// </summary>
		public event IMOSStateChangeEventHandler IMOSStateChangeHandler = null;

		#endregion
		#endregion
	}
}
