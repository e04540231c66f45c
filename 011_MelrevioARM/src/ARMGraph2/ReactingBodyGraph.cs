/*
 * Draws a protection setting graph in which a hatched band marks the span between the pickup and
 * return thresholds, and one hatched bar per analog input shows its current value. Initialize
 * converts the settings into threshold values in absolute units. CalculateData turns the analog
 * values into bar heights in pixels. Each paint first refits the Y range with CalcMax, then draws
 * the axis, the band and the bars, and last the labels. DrawLabels stores the width of the pickup
 * label, and Draw shifts the band and bars by it, so each paint uses the width measured on the
 * previous paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.ARM.ARMGraph2
{
	public class ReactingBodyGraph : ProtectGraphic2
	{
		#region Const

		/// <summary>
		/// Static, so every instance shares these indexes into Settings: the pickup setting and the
		/// return coefficient.
		/// </summary>
		public static int SrabIndex;
		public static int KReturnIndex = 1;

		#endregion

		private readonly Font _vectValueFont;

		private readonly List<PointF> _circlePoints = new List<PointF>();
		private readonly List<PointF> _points = new List<PointF>();
		private readonly List<PointF> _scaledCirclePoints = new List<PointF>();

		private double _U_Max;
		private double _U_Return;
		private double _U_Srab;
		/// <summary>
		/// Set in DrawLabels and read in Draw; it is zero until labels have been drawn once.
		/// </summary>
		private float _U_ReturnStringWidth;

		public ReactingBodyGraph(Control control, Terminal terminal, CzgProtect2 czgprotect)
			: base(control, terminal, czgprotect)
		{
			_vectValueFont = new Font(GraphControl.Font.FontFamily, 12, FontStyle.Bold);
			ProportionNegX = 0.05;
			ProportionNegY = 0.1;

			// The handlers attached here are detached again in Dispose.
			if (control != null)
			{
				control.Resize += OnResize;
				control.Paint += OnPaint;
			}
		}

		#region Override base methods
		public override void Initialize()
		{
			base.Initialize();
			if (m_czgProtect != null)
			{
				// Pickup comes out in absolute units: an Absolute value is used as is, otherwise
				// it is multiplied by Nominal, e.g. 0.5 × 100 = 50.
				double U_SrabAbstract = m_czgProtect.Settings[SrabIndex].Value;
				double U_ReturnRelative = m_czgProtect.Settings[KReturnIndex].Value;

				if (m_czgProtect.Settings[SrabIndex].UnitMode == UnitMode.Absolute)
				{
					_U_Srab = U_SrabAbstract;
				}
				else
				{
					_U_Srab = U_SrabAbstract*m_czgProtect.Settings[SrabIndex].Nominal;
				}
				
				// Return threshold is the coefficient times pickup, e.g. 0.95 × 50 = 47.5.
				_U_Return = U_ReturnRelative*_U_Srab;

				MaxX = 1;
				MinX = -0.07;

				MaxY = m_czgProtect.Settings[SrabIndex].Maximum + 1;

				// In Nominal mode the Y limit becomes Maximum × Nominal instead of Maximum + 1.
				if (m_czgProtect.Settings[SrabIndex].UnitMode == UnitMode.Nominal)
				{
					_U_Max = m_czgProtect.Settings[SrabIndex].Maximum*m_czgProtect.Settings[SrabIndex].Nominal;
					MaxY = _U_Max;
				}

				MinY = -0.07;
			}
		}

		public override void Draw(Graphics g)
		{
			if (CzgProtect == null)
				return;

			double U_Srab = _U_Srab;
			double U_Return = _U_Return;

			#region Уставки срабатывания/возврата
			// Orders the two thresholds, so the band draws the same way whether return lies above
			// or below pickup.
			double ymax = Math.Min(U_Srab, U_Return);
			double ymin = ymax;
			ymax = Math.Max(U_Srab, U_Return);

			// The band spans graph X 0.1 to 1.1, between the higher and the lower threshold.
			PointF maxpoint = CalcRealPoint(new PointF(0.1f, (float) ymax));
			PointF minpoint = CalcRealPoint(new PointF(1.1f, (float) ymin));
			
			g.FillRectangle(new HatchBrush(HatchStyle.ForwardDiagonal, Color.Blue, Color.Thistle), maxpoint.X + _U_ReturnStringWidth, maxpoint.Y,
				minpoint.X - maxpoint.X, minpoint.Y - maxpoint.Y);
			#endregion

			#region Полоска входных аналоговых сигналов
			// Layout: one bar is 0.5 wide at X 0.3. For n > 1 bars, each gets a 0.1 gap before it
			// and width (MaxX − 0.1n)/n; with MaxX 1 and n 3 that is ≈0.233, at X 0.1, 0.433 and
			// 0.767.
			float curX = 0.3f;
			float delX = 0.5f;
      if (_points.Count > 1)
      {
        delX = (float)((MaxX - 0.1f * _points.Count) / _points.Count);
        curX = 0.1f;
      }

			double pointWidth = delX * ScaleX;

			for (int i = 0; i < _points.Count; i++)
			{
				double curXWidth = curX * ScaleX;
				// Heights in _points are already pixels from CalculateData, so they are used
				// without scaling.
				g.FillRectangle(new HatchBrush(HatchStyle.BackwardDiagonal, Color.Green, Color.Red), (float) (cx + _U_ReturnStringWidth + curXWidth),
					(float) (cy - _points[i].Y), (float) pointWidth, (float) _points[i].Y);

				// Labels only bars that still have matching analog data.
				if (m_AnalogueData.Count > i)
				{
					string strAnalogue = String.Format("{0:F7}", m_AnalogueData[i].Value);
					SizeF strSize = g.MeasureString(strAnalogue, _vectValueFont);

					// Centres the value over its bar and clamps Y at 0 so the text stays inside
					// the top edge.
					g.DrawString(strAnalogue, _vectValueFont, Brushes.Blue, (float)(cx + _U_ReturnStringWidth + (float) (curXWidth + (pointWidth - strSize.Width)/2)),
						Math.Max((float)(cy - _points[i].Y - strSize.Height), 0));
				}

				curX += delX + 0.1f;
			}
			#endregion

			// Threshold lines extend from −10% to 110% of ScaleX.
			float q = (float)ScaleX * 0.1f;
			float z = q + (float)ScaleX;

			#region Точки на графике

			g.DrawLine(Pens.Green, -q, maxpoint.Y, z, maxpoint.Y);
			g.DrawLine(Pens.Green, -q, minpoint.Y, z, minpoint.Y);
			#endregion
		}

		private void OnResize(object sender, EventArgs e)
		{
			ReScale();
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			try
			{
				// Nothing is drawn, not even the background clear or the axis, unless the Graph
				// flag is set.
				if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
				{
					CalcMax();
					if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
					{
						e.Graphics.Clear(GraphControl.BackColor);
					}
					if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
					{
						DrawAxis(e.Graphics);
					}
					if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
					{
						DrawCharachteristic(e.Graphics);
						Draw(e.Graphics);
					}
					if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
					{
						DrawLabels(e.Graphics);
					}
				}
			}
			catch (Exception ex)
			{
				DebugManager.
					AppendDebugMessageWithLevel(Properties.Resources.ReactingBodyGraph_ErrorDrawingReactingBody, ex, DebugLevel.Error);
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			if (GraphControl != null)
			{
				GraphControl.Resize -= OnResize;
				GraphControl.Paint -= OnPaint;
			}
			if (_vectValueFont != null)
			{
				_vectValueFont.Dispose();
			}
		}

		/// <summary>
		/// Fits MaxY to the largest absolute analog value or 110% of either threshold. Example:
		/// values 3 and −7 with pickup 50 give 55.
		/// </summary>
		private void CalcMax()
		{
			// Starting above zero keeps the range non-zero when all values are zero.
			double max = 0.000001;
			for (int i = 0; i < m_AnalogueData.Count; i++)
			{
				if (Math.Abs(m_AnalogueData[i].Value) >= max)
					max = Math.Abs(m_AnalogueData[i].Value);
			}
			if (max < 0)
				max = 0;

			if (CzgProtect.Settings.Count > SrabIndex && 1.1*_U_Srab > max)
				max = 1.1*_U_Srab;
			if (CzgProtect.Settings.Count > KReturnIndex && 1.1 * _U_Return > max)
				max = 1.1*_U_Return;
			// Returns early if the range is unchanged; otherwise AutoScale is off while both
			// limits are set, then turned back on.
			if (max == MaxY)
				return;
			AutoScale = false;
			MaxY = max;
			MinY = -0.1;
			AutoScale = true;
		}

		public override void DrawLabels(Graphics g)
		{
			if (CzgProtect == null)
				return;

			double U_Srab = _U_Srab;
			double U_Return = _U_Return;

			#region Уставки срабатывания/возврата
			double ymax = Math.Min(U_Srab, U_Return);
			double ymin = ymax;
			ymax = Math.Max(U_Srab, U_Return);

			PointF maxpoint = CalcRealPoint(new PointF(0.1f, (float) ymax));
			PointF minpoint = CalcRealPoint(new PointF(1.1f, (float) ymin));

			String strSrabString = String.Format("{0}({1:F4})", CzgProtect.Settings[SrabIndex].Name, U_Srab);
			SizeF strsize = g.MeasureString(strSrabString, GraphControl.Font);
			// Stored for Draw, which offsets the band and bars by this width on the next paint.
			_U_ReturnStringWidth = strsize.Width;
			float curX = Math.Max(maxpoint.X, strsize.Width);

			bool semple = CzgProtect.Name.Contains(Properties.Resources.ProtectGraph_BNN) ||
				CzgProtect.Name.Contains(Properties.Resources.ProtectGraph_KIN);
			bool reverse = CzgProtect.Settings.Any(setting => setting.Name.Contains(Properties.Resources.ProtectGraph_Kreturn));
			// The generic return text replaces the return setting's name when there are exactly
			// two settings, or when the protect name matches one of the listed names and some
			// setting name contains the return keyword.
			bool notText = CzgProtect.Settings.Count == 2 || (semple && reverse);
			// The higher threshold gets its label above its line, and the lower one gets its label
			// below its line.
			if (U_Srab > U_Return)
			{
				var curY = (float) (U_Srab*ScaleY);
				g.DrawString(strSrabString, GraphControl.Font, Brushes.Blue, curX, (float) (cy - curY - strsize.Height - 1));
				strSrabString = String.Format("{0}({1:F4})", notText ? Properties.Resources.ProtectGraph2_Return : CzgProtect.Settings[KReturnIndex].Name, U_Return);
				g.DrawString(strSrabString, GraphControl.Font, Brushes.Blue, curX, minpoint.Y + 1);
			}
			else
			{
				var curY = (float) (U_Return*ScaleY);
				g.DrawString(strSrabString, GraphControl.Font, Brushes.Blue, curX, minpoint.Y + 1);
				strSrabString = String.Format("{0}({1:F4})", notText ? Properties.Resources.ProtectGraph2_Return : CzgProtect.Settings[KReturnIndex].Name, U_Return);
				g.DrawString(strSrabString, GraphControl.Font, Brushes.Blue, curX, (float) (cy - curY - strsize.Height + 1));
			}
			#endregion
		}

		private static void DrawCharachteristic(Graphics g)
		{
		}

		public override void CalculateData()
		{
			_points.Clear();
			// Bar count is the smaller of the protect's input count and the available analog
			// values; heights use ScaleY as it is at this call.
			int cnt = m_CurrentProtectDesc.ProtectInputCount;
			for (int i = 0; i < Math.Min(cnt, m_AnalogueData.Count); i++)
			{
				_points.Add(new PointF(0.55f, (float) (ScaleY*m_AnalogueData[i].Value)));
			}
		}

		private void ReCalcPoints()
		{
			_scaledCirclePoints.Clear();
			foreach (PointF point in _circlePoints)
			{
				// Maps each point to pixels from the origin cx, cy, with Y inverted.
				_scaledCirclePoints.Add(new PointF((float) (cx + ScaleX*point.X), (float) (cy - ScaleY*point.Y)));
			}
		}

		public override void ReScale()
		{
			ReCalcPoints();
			base.ReScale();
		}

		/// <summary>
		/// Returns one polygon, a rectangle over X 0.1 to 0.6 and Y 0 to Maximum + 0.5, or an empty
		/// list when czgprotect is null.
		/// </summary>
		public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
		{
			var res = new List<ProtCharacteristicData>();

			if (czgprotect != null)
			{
				List<PointF> charPoints = new List<PointF>
				{
					new PointF(0.1f, 0),
					new PointF(0.1f, (float) czgprotect.Settings[SrabIndex].Maximum + 0.5f),
					new PointF(0.6f, (float) czgprotect.Settings[SrabIndex].Maximum + 0.5f),
					new PointF(0.6f, 0),
				};
				res.Add(new ProtCharacteristicData(charPoints.ToArray(), LineType.PolyGon));
			}
			return res;
		}
		#endregion
	}
}
