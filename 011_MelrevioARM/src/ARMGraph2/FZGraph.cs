/*
 * Draws two circular characteristics built from protection settings and up to three measured
 * vectors, given as magnitude and angle, as arrows from the centre of a square plot. Initialize
 * turns the settings into circle point lists, records their largest coordinate and picks where the
 * vectors sit in m_AnalogueData. ReScale makes both axis scales equal and converts the circles to
 * pixel coordinates. Each Visit rebuilds the arrow segments and invalidates the control, and its
 * Paint handler widens the range with CalcMax, then draws the axes, labels, circles and arrows.
 * All pixel positions are computed from the shared centre cx/cy and ScaleX/ScaleY.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.ARM.ARMGraph2
{
	public class FZGraph : ProtectGraphic2
	{
		/// <summary>
		/// Positions in the protection's Settings list that GetCharacteristic reads: two distances
		/// and an angle in degrees for each circle.
		/// </summary>
		public static int Z1srIndex = 0;
		public static int Z1smIndex = 1;
		public static int Fi1Index = 2;
		public static int Z2srIndex = 4;
		public static int Z2smIndex = 5;
		public static int Fi2Index = 6;
		/// <summary>
		/// Vertex count of each circle polygon, so consecutive vertices are 360/100 = 3.6 degrees
		/// apart.
		/// </summary>
		public static int m_Points = 100;
		private readonly List<List<PointF>> m_CirclePoints = new List<List<PointF>>();
		private readonly List<string> m_Labels = new List<string>();
		private readonly List<List<PointF>> m_ScaledCirclePoints = new List<List<PointF>>();
		/// <summary>
		/// Line segments stored as start/end pairs, six points (shaft plus two arrowhead strokes)
		/// per drawn vector.
		/// </summary>
		private readonly List<PointF> m_ZPoint = new List<PointF>();
		/// <summary>
		/// Phase offset of each drawn vector, so labels still match when a phase with NaN or
		/// infinite data is skipped.
		/// </summary>
		private readonly List<int> m_ZPhase = new List<int>();
		private int m_FirstIndex;
		/// <summary>
		/// Largest absolute X or Y of any characteristic point, so the plotted range always
		/// contains both circles.
		/// </summary>
		private double m_MaxChar;
		/// <summary>
		/// Either 1 or 3, the latter when the first input uses three phases.
		/// </summary>
		private int m_PhaseCount = 1;

		public FZGraph(Control c, Terminal terminal, Melrevio.CZGLib.CZG2.Protects.CzgProtect2 czgprotect) : base(c, terminal, czgprotect)
		{
			AxisAngle = 0;

			// Without a control there is no centre and no event hookup, so nothing is painted.
			if (c == null)
				return;
			cx = c.Width / 2;
			cy = c.Height / 2;

			c.Resize += OnResize;
			c.Paint += OnPaint;
		}

		public override void Initialize()
		{
			base.Initialize();

			if (m_czgProtect == null)
				return;

			var charset = GetCharacteristic(m_czgProtect);
			m_CirclePoints.Clear();

			foreach (var charset1 in charset)
			{
				m_CirclePoints.Add(new List<PointF>(charset1.Points));

				foreach (var pointF in charset1.Points)
				{
					if (Math.Abs(pointF.X) > m_MaxChar) m_MaxChar = Math.Abs(pointF.X);
					if (Math.Abs(pointF.Y) > m_MaxChar) m_MaxChar = Math.Abs(pointF.Y);
				}
			}

			// Offset of the first vector inside m_AnalogueData; phase i is read at m_FirstIndex +
			// i.
			m_FirstIndex = ZGraphFactory.GetZVectorIndex(m_czgProtect) - m_CurrentProtectDesc.ProtectInputCount;

			if (m_czgProtect.InputCount > 0 && m_czgProtect.Inputs[0].LzgInput.PhaseUsing == CZGLib.LZG.Protects.ProtectInputPhaseUsingType.Three)
				m_PhaseCount = 3;

			for (int i = m_FirstIndex; i < m_FirstIndex + m_PhaseCount; i++)
			{
				if (i < m_CurrentProtectDesc.ProtectVectorsCount)
					m_Labels.Add(m_CurrentProtectDesc.ProtectVectors[i].VectorName);
			}
		}

		private void CalcMax()
		{
			// Lower bound keeps the range from being zero when every value is tiny or invalid.
			double r = 0.000001;

			for (int index = 0; index < m_PhaseCount; index++)
			{
				if (m_AnalogueData.Count > m_FirstIndex + index)
				{
					if (!float.IsNaN(m_AnalogueData[m_FirstIndex + index].Value) &&
						!float.IsInfinity(m_AnalogueData[m_FirstIndex + index].Value) && Math.Abs(m_AnalogueData[m_FirstIndex + index].Value) >= r) 
						r = Math.Abs(m_AnalogueData[m_FirstIndex + index].Value);
				}
			}

			if (m_MaxChar > r)
				r = m_MaxChar;

			// Limits are rewritten only when the range changed, always symmetric about zero on
			// both axes.
			if (r != MaxX)
			{
				AutoScale = false;
				MaxX = r;
				MinX = -r;
				MaxY = r;
				MinY = -r;
				AutoScale = true;
			}
		}

		void OnResize(object sender, EventArgs e)
		{
			ReScale();
		}

		/// <summary>
		/// Horizontal and vertical axes through the centre, each with a small arrowhead at its
		/// right or top end.
		/// </summary>
		public override void DrawAxis(Graphics g)
		{
			g.DrawLine(Pens.Black, 0, cy, w, cy);
			g.DrawLine(Pens.Black, w - 5.0f, cy - 2.0f, w, cy);
			g.DrawLine(Pens.Black, w - 5.0f, cy + 2.0f, w, cy);

			g.DrawLine(Pens.Black, cx, 0, cx, h);
			g.DrawLine(Pens.Black, cx - 2.0f, 5, cx, 0);
			g.DrawLine(Pens.Black, cx + 2.0f, 5, cx, 0);
		}

		public override void DrawLabels(Graphics g)
		{
			// Верхняя надпись

			int axisVal = (int)((90 - AxisAngle) % 360);
			// The C# remainder keeps the dividend's sign, so a negative result is wrapped;
			// AxisAngle 120 gives (90-120)%360 = -30, shown as 330.
			if (axisVal < 0) axisVal = 360 + axisVal;

			string p = axisVal.ToString();
			SizeF sp = g.MeasureString(p, GraphControl.Font);

			g.DrawString(p, GraphControl.Font, Brushes.Black, cx - sp.Width - 5, 5.0f);
			g.DrawEllipse(Pens.Black, cx - sp.Width + 1, 2, 3, 3);

			// Левая надпись

			axisVal = (int)((180 - AxisAngle) % 360);
			if (axisVal < 0) axisVal = 360 + axisVal;

			p = axisVal.ToString();
			sp = g.MeasureString(p, GraphControl.Font);

			g.DrawString(p, GraphControl.Font, Brushes.Black, 1.0f, cy + 5.0f);
			g.DrawEllipse(Pens.Black, 1 + sp.Width, cy + 2, 3, 3);

			// Нижняя надпись

			axisVal = (int)((270 - AxisAngle) % 360);
			if (axisVal < 0) axisVal = 360 + axisVal;

			p = axisVal.ToString();
			sp = g.MeasureString(p, GraphControl.Font);

			g.DrawString(p, GraphControl.Font, Brushes.Black, cx - sp.Width - 5.0f, h - 1 - sp.Height);
			g.DrawEllipse(Pens.Black, cx - 5, h - sp.Height - 4, 3, 3);

			// Правая надпись

			axisVal = (int)((360 - AxisAngle) % 360);
			if (axisVal < 0) axisVal = 360 + axisVal;

			p = axisVal.ToString();
			sp = g.MeasureString(p, GraphControl.Font);

			g.DrawString(p, GraphControl.Font, Brushes.Black, w - sp.Width - 5.0f, cy + 5.0f);
			g.DrawEllipse(Pens.Black, w - 5, cy + 2, 3, 3);
		}

		public override void Draw(Graphics g)
		{
			// The current range limit, printed with three decimals just above the right end of the
			// positive X axis.
			string p = $"{MaxX:F3}";
			SizeF sz = g.MeasureString(p, GraphControl.Font);

			g.DrawString(p, GraphControl.Font, Brushes.Black, cx + (float) (MaxX * ScaleX) - 1 - sz.Width, cy - 1 - sz.Height);

			PointF pointF = PointF.Empty;

			int j = 0;

			// j counts segments; every third segment ends one vector, and the label is drawn at
			// that vector's first point, the centre, with j/3-1 selecting its entry in m_ZPhase.
			for (int i = 0; i < m_ZPoint.Count; i += 2)
			{
				if (j%3 == 0)
					pointF = m_ZPoint[i];
				g.DrawLine(Pens.Black, m_ZPoint[i], m_ZPoint[i + 1]);
				j++;
				if (j % 3 == 0)
					g.DrawString(m_Labels[m_ZPhase[j / 3 - 1]], GraphControl.Font, Brushes.Black, pointF);
			}
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			try
			{
				// The range is updated before any drawing so the axis text and limits reflect the
				// latest data.
				CalcMax();

				if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
					e.Graphics.Clear(GraphControl.BackColor);

				if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
					DrawAxis(e.Graphics);

				if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
					DrawLabels(e.Graphics);

				if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
				{
					DrawCharachteristic(e.Graphics);
					Draw(e.Graphics);
				}
			}
			catch (Exception ex)
			{
				// Any drawing error is logged instead of leaving the paint handler.
				DebugManager.AppendDebugMessageWithLevel(Resources.FZGraph_AsynchronousModeprotectionDrawingError, ex, DebugLevel.Error);
			}
		}

		private void DrawCharachteristic(Graphics g)
		{
			foreach (List<PointF> points in m_ScaledCirclePoints)
				g.DrawPolygon(Pens.Black, points.ToArray());
		}

		/// <summary>
		/// The byte list is not read; the values come from m_AnalogueData.
		/// </summary>
		public override void Visit(List<byte> data)
		{
			CalculateData();
			GraphControl.Invalidate();
		}

		public override void CalculateData()
		{
			m_ZPoint.Clear();
			m_ZPhase.Clear();

			for (int i = 0; i < m_PhaseCount; i++)
			{
				if (m_AnalogueData.Count > m_FirstIndex + i)
				{
					if (!float.IsNaN(m_AnalogueData[m_FirstIndex + i].Value) &&
						!float.IsInfinity(m_AnalogueData[m_FirstIndex + i].Value))
					{
						double angle = m_AnalogueData[m_FirstIndex + i].Angle*Math.PI/180;

						m_ZPhase.Add(i);
						m_ZPoint.Add(new PointF(cx, cy));

						// Screen Y grows downward, so the vertical component is subtracted to keep
						// positive angles counter-clockwise.
						PointF pointZ = new PointF((float) (cx + ScaleX*m_AnalogueData[m_FirstIndex + i].Value*Math.Cos(angle)),
							(float) (cy - ScaleY*m_AnalogueData[m_FirstIndex + i].Value*Math.Sin(angle)));

						// The tip is added twice more as the start of each arrowhead stroke.
						m_ZPoint.Add(pointZ);
						m_ZPoint.Add(pointZ);

						// Both strokes are 10 pixels long, pointing back from the tip at 20
						// degrees either side of the shaft; for angle 0 they end at the tip plus
						// (-9.4, +3.4) and (-9.4, -3.4).
						angle = (70 - m_AnalogueData[m_FirstIndex + i].Angle)*Math.PI/180;
						m_ZPoint.Add(new PointF((float) (pointZ.X - 10.0d*Math.Sin(angle)), (float) (pointZ.Y + 10.0d*Math.Cos(angle))));
						m_ZPoint.Add(pointZ);

						angle = (70 + m_AnalogueData[m_FirstIndex + i].Angle)*Math.PI/180;
						m_ZPoint.Add(new PointF((float) (pointZ.X - 10.0d*Math.Sin(angle)), (float) (pointZ.Y - 10.0d*Math.Cos(angle))));
					}
				}
			}
		}

		private void ReCalcPoints()
		{
			m_ScaledCirclePoints.Clear();

			foreach (var list in m_CirclePoints)
			{
				// The same centre-and-flip mapping as the vectors, so circles and arrows share one
				// coordinate system.
				List<PointF> scaledList = list.Select(s => new PointF((float)(cx + ScaleX * s.X), (float)(cy - ScaleY * s.Y))).ToList();
				m_ScaledCirclePoints.Add(scaledList);
			}
		}

		public override void ReScale()
		{
			base.ReScale();

			// The smaller scale is used for both axes so circles stay round and the whole range
			// fits.
			if (ScaleX < ScaleY)
				ScaleY = ScaleX;
			else
				ScaleX = ScaleY;

			ReCalcPoints();
		}

		public static List<ProtCharacteristicData> GetCharacteristic(Melrevio.CZGLib.CZG2.Protects.CzgProtect2 czgprotect)
		{
			List<ProtCharacteristicData> list = new List<ProtCharacteristicData>();

			if (czgprotect != null)
			{
				double z1sr = czgprotect.Settings[Z1srIndex].Value;
				double z1sm = czgprotect.Settings[Z1smIndex].Value;
				double fiz1 = czgprotect.Settings[Fi1Index].Value;

				// The circle is centred at r1 - z1sm along angle fiz1, so along that direction it
				// reaches z1sr and on the opposite side z1sm; with 10, 2 and 90 degrees, r1 = 6,
				// the centre is 4 up and Y spans -2 to 10.
				double r1 = (z1sr + z1sm)/2;

				double alpha = fiz1*Math.PI/180;
				double dx1 = (r1 - z1sm)*Math.Cos(alpha);
				double dy1 = (r1 - z1sm)*Math.Sin(alpha);

				List<PointF> points = new List<PointF>();

				for (int i = 0; i < m_Points; i++)
				{
					alpha = (2*Math.PI/m_Points)*i;
					var point = new PointF((float) (r1*Math.Cos(alpha) + dx1), (float) (r1*Math.Sin(alpha) + dy1));
					points.Add(point);
				}

				// ToArray copies the points, so clearing the list afterwards for the second circle
				// leaves this one intact.
				list.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyGon));

				double z2sr = czgprotect.Settings[Z2srIndex].Value;
				double z2sm = czgprotect.Settings[Z2smIndex].Value;
				double fiz2 = czgprotect.Settings[Fi2Index].Value;

				double r2 = (z2sr + z2sm)/2;

				alpha = fiz2*Math.PI/180;
				double dx2 = (r2 - z2sm)*Math.Cos(alpha);
				double dy2 = (r2 - z2sm)*Math.Sin(alpha);

				points.Clear();

				for (int i = 0; i < m_Points; i++)
				{
					alpha = (2*Math.PI/m_Points)*i;
					var point = new PointF((float) (r2*Math.Cos(alpha) + dx2), (float) (r2*Math.Sin(alpha) + dy2));
					points.Add(point);
				}

				list.Add(new ProtCharacteristicData(points.ToArray(), LineType.PolyGon));

			}

			return list;
		}

		/// <summary>
		/// Unhooking the handlers stops the control from calling into a disposed graph.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			if (GraphControl != null)
			{
				GraphControl.Resize -= OnResize;
				GraphControl.Paint -= OnPaint;
			}
		}

	}
}
