/*
 * Draws a protection's circular impedance characteristic on a WinForms control, together with line
 * segments for the vectors the protection is bound to. Assigning czgProtect builds the circle in
 * impedance units from three settings, collects the bound vectors and builds their labels. The
 * paint handler first sets a symmetric range, then draws the axes, the angle labels, the circle
 * polygon and the segments. Resizing forces equal X and Y scales and re-projects the circle onto
 * the control. GetCharacteristic repeats the circle geometry as static data that needs no control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.ARMLib.Debug;
using Melrevio.ARM.Classes;
using Melrevio.ARM.Properties;

namespace Melrevio.ARM.ARMGraph
{
	public class ZGraph : ProtectGraphic
	{
		/// <summary>
		/// Indexes into UstavkaList for the two reach settings and the characteristic angle in
		/// degrees; the setter and GetCharacteristic both read them.
		/// </summary>
		public static int ZsrIndex = 0;
		public static int ZsmIndex = 1;
		public static int FiIndex = 2;
		/// <summary>
		/// Number of polygon vertices used to approximate each circle, spaced 2π/100 radians apart.
		/// </summary>
		public static int m_Points = 100;

		readonly List<PointF> m_CirclePoints = new List<PointF>();
		readonly List<string> m_Labels = new List<string>();
		readonly List<PointF> m_ScaledCirclePoints = new List<PointF>();
		readonly List<PointF> m_ZPoint = new List<PointF>();
		/// <summary>
		/// Largest absolute X or Y of any circle point built so far; CalcMax uses it so the whole
		/// circle stays in range. Assigning a new protection does not reset it.
		/// </summary>
		private double m_MaxChar;
		private CZGProtect m_czgProtect;

		public CZGProtect czgProtect
		{
			get
			{
				return m_czgProtect;
			}
			set
			{
				// Work runs only when the reference changes. Assigning null stores the null but
				// keeps the previous points, vectors and labels.
				if (m_czgProtect != value)
				{
					m_czgProtect = value;
					if (m_czgProtect != null)
					{
						double ZsmR = m_czgProtect.UstavkaList[ZsrIndex].Value;
						double ZsmI = m_czgProtect.UstavkaList[ZsmIndex].Value;
						double Fi = m_czgProtect.UstavkaList[FiIndex].Value;
						// The circle's diameter joins the point at distance ZsmR along Fi to the
						// point at distance ZsmI in the opposite direction. With ZsmR=10, ZsmI=2
						// and Fi=0: R=6, centre (4,0), and the circle spans x from -2 to 10.
						double R = (ZsmR + ZsmI)/2;
						double RadFi = Fi*Math.PI/180;
						double xc = (R - ZsmI)*Math.Cos(RadFi);
						double yc = (R - ZsmI)*Math.Sin(RadFi);
						m_CirclePoints.Clear();
						m_Labels.Clear();
						PointF newPoint;
						for (int i = 0; i < m_Points; ++i)
						{
							double Alpha = 2*Math.PI/m_Points*i;
							newPoint = new PointF((float) (R*Math.Cos(Alpha) + xc), (float) (R*Math.Sin(Alpha) + yc));
							m_CirclePoints.Add(newPoint);
							if (Math.Abs(newPoint.X) > m_MaxChar)
							{
								m_MaxChar = Math.Abs(newPoint.X);
							}
							if (Math.Abs(newPoint.Y) > m_MaxChar)
							{
								m_MaxChar = Math.Abs(newPoint.Y);
							}
						}
						ReCalcPoints();
						m_Vectors.Clear();
						for (int i = 0; i < m_czgProtect.InputList.Count; ++i)
						{
							CZGVector zv = m_czgProtect.InputList[i].Binding;
                            if (zv != null)
                            {
                                int loopCount = 1;
                                // A three-phase input adds three vectors: the bound one and the
                                // next two in config order. If the bound vector is last in
                                // VectorList, zv is not advanced, so the same vector is added
                                // again.
                                if (m_czgProtect.InputList[i].PhaseUsing == ProtectInputPhaseUsingType.Three) loopCount = 3;
                                int inx = zv.Index;
                                for (int j = 0; j < loopCount; ++j)
                                {
                                    ProtectVectorData pvd = new ProtectVectorData();
                                    pvd.K = zv.Transformation;
                                    CZGVector cv = zv;
                                    // A virtual vector is replaced by its source vector, but K
                                    // still takes the transformation of the bound vector.
                                    if (cv is CZGVirtualVector) cv = ((CZGVirtualVector)cv).SourceVector;
                                    pvd.Offset = CommFunc.CalcXYIndex(m_czgConfig, 0, m_czgConfig.VectorList.Count - 1, cv.Index);
                                    m_Vectors.Add(new ProtVectPair(cv, pvd));
                                    if (m_czgConfig.VectorList.IndexOf(zv) + 1 < m_czgConfig.VectorList.Count)
                                    {
                                        zv = m_czgConfig.VectorList[m_czgConfig.VectorList.IndexOf(zv) + 1];
                                        inx = zv.Index;
                                    }
                                }
                            }
                            else 
                            {
                                DebugManager.AppendDebugMessageWithLevel(Resources.ZGraph_ZeroVectorWhenDrawingZProtection, DebugLevel.Debug);
                            }
						}

						bool isABC = ((m_czgProtect.InputList.Count > 0) && (m_czgProtect.InputList[0].LZGProtectInput.MeasurandType == ProtectInputMeasurandType.ABC));
						if (isABC)
						{
							for (int i = 0; i < m_Vectors.Count; ++i)
							{
								m_Labels.Add(m_Vectors[i].CZGVector.Name);
							}
						}
						else
						{
						    // Without ABC measurement each label covers two vectors. For example,
						    // 6 vectors give phCount 3 and the labels "Name AB", "Name BC" and
						    // "Name CA". Indices above 2 get no label, and a single pair is
						    // labelled with the protection name alone.
						    int phCount = m_Vectors.Count/2;
						    for (int i = 0; i < phCount; ++i)
							{
							    if (phCount > 1)
							    {
                                    switch (i)
                                    {
                                        case 0:
                                            m_Labels.Add(string.Format("{0} {1}", m_czgProtect.Name, "AB"));
                                            break;
                                        case 1:
                                            m_Labels.Add(string.Format("{0} {1}", m_czgProtect.Name, "BC"));
                                            break;
                                        case 2:
                                            m_Labels.Add(string.Format("{0} {1}", m_czgProtect.Name, "CA"));
                                            break;
                                    }
                                }
                                else
							    {
                                    m_Labels.Add(m_czgProtect.Name);
							    }
							}
						}
					}
				}
			}
		}

		public ZGraph(Control c, CZGConfig czgconfig, CZGProtect czgprotect) : base(c, czgconfig)
		{
			// The configuration is assigned before the protection because the czgProtect setter
			// reads m_czgConfig.VectorList.
			czgConfig = czgconfig;
			czgProtect = czgprotect;
			AxisAngle = 0;
			if (c != null)
			{
				cx = c.Width/2;
				cy = c.Height/2;
				c.Resize += OnResize;
				c.Paint += OnPaint;
			}
		}

		private void CalcMax()
		{
			// minval keeps the range above zero even when every vector value is zero and no circle
			// is built.
			const double minval = 0.000001;
			double maxval = minval;
			for (int i = 0; i < m_Vectors.Count; ++i)
			{
				if (Math.Abs(m_Vectors[i].ProtectVectorData.Value) >= maxval)
				{
					maxval = Math.Abs(m_Vectors[i].ProtectVectorData.Value);
				}
			}

			if (m_MaxChar > maxval) maxval = m_MaxChar;

			// Bounds are rewritten only when the maximum changes. They stay symmetric about the
			// origin so the axes cross at the control centre. AutoScale is turned off while the
			// four bounds are written and turned on again afterwards.
			if (maxval != MaxX)
			{
				AutoScale = false;
				MaxX = maxval;
				MinX = -maxval;
				MaxY = maxval;
				MinY = -maxval;
				AutoScale = true;
			}
		}

		private void OnResize(object sender, EventArgs e)
		{
			ReScale();
		}

		public override void DrawAxis(Graphics g)
		{
			// The horizontal axis runs through cy with an arrowhead at the right edge. The
			// vertical axis runs through cx with an arrowhead at the top.
			g.DrawLine(Pens.Black, 0, cy, w, cy);
			g.DrawLine(Pens.Black, w - 5, cy - 2, w, cy);
			g.DrawLine(Pens.Black, w - 5, cy + 2, w, cy);
			g.DrawLine(Pens.Black, cx, 0, cx, h);
			g.DrawLine(Pens.Black, cx - 2, 5, cx, 0);
			g.DrawLine(Pens.Black, cx + 2, 5, cx, 0);
		}

		public override void DrawLabels(Graphics g)
		{
			// Each axis end shows its angle minus AxisAngle, wrapped into 0..359 because C# %
			// keeps the sign of the dividend. With AxisAngle=120 the top reads (90-120)%360 = -30,
			// which becomes 330. With AxisAngle=0 the four ends read 90, 180, 270 and 0. The small
			// ellipse serves as a degree mark.
			int n = (int) ((90 - AxisAngle)%360);
			if (n < 0) n = 360 + n;
			string label = n.ToString();
			SizeF sz = g.MeasureString(label, GraphControl.Font);
			g.DrawString(label, GraphControl.Font, Brushes.Black, cx - sz.Width - 5, 5);
			g.DrawEllipse(Pens.Black, cx - sz.Width + 1, 2, 3, 3);

			n = (int) ((180 - AxisAngle)%360);
			if (n < 0) n = 360 + n;
			label = n.ToString();
			sz = g.MeasureString(label, GraphControl.Font);
			g.DrawString(label, GraphControl.Font, Brushes.Black, 1, cy + 5);
			g.DrawEllipse(Pens.Black, 1 + sz.Width, cy + 2, 3, 3);

			n = (int) ((270 - AxisAngle)%360);
			if (n < 0) n = 360 + n;
			label = n.ToString();
			sz = g.MeasureString(label, GraphControl.Font);
			g.DrawString(label, GraphControl.Font, Brushes.Black, cx - sz.Width - 5, h - 1 - sz.Height);
			g.DrawEllipse(Pens.Black, cx - 5, h - sz.Height - 4, 3, 3);

			n = (int) ((360 - AxisAngle)%360);
			if (n < 0) n = 360 + n;
			label = n.ToString();
			sz = g.MeasureString(label, GraphControl.Font);
			g.DrawString(label, GraphControl.Font, Brushes.Black, w - sz.Width - 5, cy + 5);
			g.DrawEllipse(Pens.Black, w - 5, cy + 2, 3, 3);
		}

		public override void Draw(Graphics g)
		{
			string mxm = string.Format("{0:F3}", MaxX);
			SizeF sz = g.MeasureString(mxm, GraphControl.Font);
			// The MaxX value is printed just left of and above the point where the range maximum
			// falls on the positive X axis.
			g.DrawString(mxm, GraphControl.Font, Brushes.Black, (float) (cx + MaxX*ScaleX) - 1 - sz.Width, cy - 1 - sz.Height);
			PointF first = new PointF(0, 0);
			int i = 0;
			// m_ZPoint is read as consecutive start/end pairs. After every third segment, the next
			// label is drawn at that group's first start point: segments 0–2 use m_Labels[0],
			// segments 3–5 use m_Labels[1].
			for (int j = 0; j < m_ZPoint.Count; j += 2)
			{
				if (i%3 == 0) first = m_ZPoint[j];
				g.DrawLine(Pens.Black, m_ZPoint[j], m_ZPoint[j + 1]);
				++i;
				if (i%3 == 0)
				{
					g.DrawString(m_Labels[i/3 - 1], GraphControl.Font, Brushes.Black, first);

				}
			}
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			try
			{
				// CalcMax runs before any drawing so the bounds reflect the current vector values.
				// The circle is drawn before the segments so the segments appear on top.
				CalcMax();
				if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack) e.Graphics.Clear(GraphControl.BackColor);
				if ((DrawParts & DrawPart.Axis) == DrawPart.Axis) DrawAxis(e.Graphics);
				if ((DrawParts & DrawPart.Labels) == DrawPart.Labels) DrawLabels(e.Graphics);
				if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
				{
					DrawCharachteristic(e.Graphics);
					Draw(e.Graphics);

				}
			}
			catch (Exception ex)
			{
				// Paint errors are logged at debug level and swallowed, so a bad setting or an
				// index mismatch does not escape the Paint event.
				DebugManager.AppendDebugMessageWithLevel(Resources.ZGraph_ErrorDrawingZProtection, ex, DebugLevel.Debug); 
			}
		}

		private void DrawCharachteristic(Graphics g)
		{
			g.DrawPolygon(Pens.Black, m_ScaledCirclePoints.ToArray());
		}

		public override void Visit(List<byte> data)
		{
			VisitBase(data);
		}

		public override void CalculateData()
		{
			// Passes the protection and the m_ZPoint list to the base overload; Draw later reads
			// m_ZPoint as segment pairs.
			CalculateData(czgProtect, m_ZPoint);
		}

		private void ReCalcPoints()
		{
			m_ScaledCirclePoints.Clear();
			for (int i = 0; i < m_CirclePoints.Count; ++i)
			{
				// Y is negated because screen coordinates grow downward while impedance Y grows
				// upward.
				m_ScaledCirclePoints.Add(new PointF((float) (cx + ScaleX*m_CirclePoints[i].X), (float) (cy - ScaleY*m_CirclePoints[i].Y)));
			}
		}

		public override void ReScale()
		{
			base.ReScale();
			// Both scales are set to the smaller one so the circle stays round and fits both
			// dimensions of the control. The scaled points are then rebuilt from the new scale.
			if (ScaleX < ScaleY)
			{
				ScaleY = ScaleX;
			}
			else
			{
				ScaleX = ScaleY;
			}
			ReCalcPoints();
		}

		/// <summary>
		/// Uses the same circle geometry as the czgProtect setter but returns unscaled impedance
		/// points as one polygon. It returns an empty list for a null protection.
		/// </summary>
		public static List<ProtCharacteristicData> GetCharacteristic(CZGProtect czgprotect)
		{
			List<ProtCharacteristicData> ret = new List<ProtCharacteristicData>();
			if (czgprotect != null)
			{
				double ZsmR = czgprotect.UstavkaList[ZsrIndex].Value;
				double ZsmI = czgprotect.UstavkaList[ZsmIndex].Value;
				double R = (ZsmR + ZsmI) / 2;
				double Fi = czgprotect.UstavkaList[FiIndex].Value;
				double RadFi = Fi * Math.PI / 180;
				double xc = (R - ZsmI) * Math.Cos(RadFi);
				double yc = (R - ZsmI) * Math.Sin(RadFi);
				List<PointF> ListTmp = new List<PointF>();

				PointF newPoint;
				for (int i = 0; i < m_Points; ++i)
				{
					double Alpha = 2 * Math.PI / m_Points * i;
					newPoint = new PointF((float)(R * Math.Cos(Alpha) + xc), (float)(R * Math.Sin(Alpha) + yc));
					ListTmp.Add(newPoint);
				}
				ret.Add(new ProtCharacteristicData(ListTmp.ToArray(), LineType.PolyGon));
			}
			return ret;
		}

		public override void Dispose()
		{
			base.Dispose();
			// Detaches the Resize and Paint handlers that the constructor attached, so the control
			// no longer calls into this object after disposal.
			if (GraphControl != null)
			{
				GraphControl.Resize -= OnResize;
				GraphControl.Paint -= OnPaint;
			}
		}
	}
}
