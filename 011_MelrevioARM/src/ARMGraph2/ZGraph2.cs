/*
 * Draws a square plane with one circle built from three protection settings. It also draws one
 * vector with an arrowhead and a name label for each phase: one phase, or three when the first
 * input uses three phases. Initialize computes the circle in setting units, finds where this
 * protection's vectors start in the analogue data and collects their names. Visit rebuilds the
 * vectors and invalidates the control. The Paint handler then recomputes the symmetric range and
 * draws the axes, angle labels, circle, vectors and labels, logging any exception. ReScale runs on
 * every resize, sets both scales equal and refreshes the circle's pixel points.
 */
using System;
using System.Drawing;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.ARM.ARMGraph2
{
    public class ZGraph2 : ProtectGraphic2
    {
        #region Public Fields

        /// <summary>
        /// Positions of the three settings in czgprotect.Settings, read by Initialize and
        /// GetCharacteristic.
        /// </summary>
        public static int ZsrIndex = 0;
        public static int ZsmIndex = 1;
        public static int FiIndex = 2;

        /// <summary>
        /// Количество точек на окружности отражения характеристики
        /// </summary>
        public static int m_Points = 100;
        #endregion

        #region Private Fields
        /// <summary>
        /// Position in m_AnalogueData of the first phase vector. Phase i is read from m_FirstIndex
        /// + i and named from ProtectVectors at the same index.
        /// </summary>
        private int m_FirstIndex;

        /// <summary>
        /// Координаты основных точек на характеристике
        /// </summary>
        private readonly System.Collections.Generic.List<PointF> m_CirclePoints = new System.Collections.Generic.List<PointF>();
       
        /// <summary>
        /// Подписи векторов
        /// </summary>
        private readonly System.Collections.Generic.List<string> m_Labels = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Координаты основных точек на характеристике, приведенных к размерам графика
        /// </summary>
        private readonly System.Collections.Generic.List<PointF> m_ScaledCirclePoints = new System.Collections.Generic.List<PointF>();

        /// <summary>
        /// Holds six points per drawn vector, read as pairs: the shaft and two barbs. It is kept in
        /// step with m_ZPhase, one phase entry per six points.
        /// </summary>
        private readonly System.Collections.Generic.List<PointF> m_ZPoint = new System.Collections.Generic.List<PointF>();

        /// <summary>
        /// Номер фазы для каждого построенного вектора
        /// </summary>
        private readonly System.Collections.Generic.List<int> m_ZPhase = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Largest absolute X or Y of any circle point, in setting units. Initialize only raises
        /// it.
        /// </summary>
        private double m_MaxChar = 0.0;

        /// <summary>
        /// Starts at 1. Initialize sets it to 3 when the first input uses three phases and never
        /// sets it back to 1.
        /// </summary>
        private int m_PhaseCount = 1;
        #endregion

        #region constructor
        /// <summary>
        /// Puts the origin at the control's center and subscribes to Resize and Paint. Dispose
        /// removes both handlers.
        /// </summary>
        public ZGraph2(System.Windows.Forms.Control control, Terminal terminal, CzgProtect2 czgprotect)
            : base(control,terminal,czgprotect)
        {
            
            
            AxisAngle = 0.0;

            cx = control.Width / 2;
            cy = control.Height / 2;

            control.Resize += OnResize;
            control.Paint += OnPaint;
        }
        #endregion

        #region ProtCharacteristic Members

        public override void Initialize()
        {
            base.Initialize();

           // Without a protection object nothing is recomputed, and the circle, labels and index
           // keep their earlier values.
           if (m_czgProtect != null)
            {

                double zsr = m_czgProtect.Settings[ZsrIndex].Value;
                double zsm = m_czgProtect.Settings[ZsmIndex].Value;
                double fi = m_czgProtect.Settings[FiIndex].Value;

               // The radius is the mean of the two settings, and the center lies (radius - zsm)
               // from the origin along fi. The circle therefore reaches zsr along fi and zsm on
               // the opposite side. Example: zsr 8, zsm 2, fi 0 give radius 5 and center (3, 0),
               // spanning (8, 0) to (-2, 0).
               double z = (zsr + zsm) / 2.0;
               double Arg = fi*Math.PI/180.0;

               double x0 = (z - zsm) * Math.Cos(Arg);
               double y0 = (z - zsm)*Math.Sin(Arg);

                // Only the setting-unit points are rebuilt here. m_ScaledCirclePoints changes only
                // when ReScale runs.
                m_CirclePoints.Clear();
                m_Labels.Clear();

                for (int i = 0; i < m_Points; i++)
                {
                    Arg = 2*Math.PI/m_Points*i;
                    var pType = new PointF((float)(z*Math.Cos(Arg) + x0), (float) (z*Math.Sin(Arg) + y0));
                    m_CirclePoints.Add(pType);
                    
                    if (Math.Abs(pType.X) > m_MaxChar)
                    {
                        m_MaxChar = Math.Abs(pType.X);
                    }

                    if (Math.Abs(pType.Y) > m_MaxChar)
                    {
                        m_MaxChar = Math.Abs(pType.Y);
                    }
                }
                // The factory's index is shifted down by ProtectInputCount. The result indexes
                // both m_AnalogueData and ProtectVectors.
                m_FirstIndex = ZGraphFactory.GetZVectorIndex(m_czgProtect) - m_CurrentProtectDesc.ProtectInputCount;

                if (m_czgProtect.InputCount > 0 && m_czgProtect.Inputs[0].LzgInput.PhaseUsing == ProtectInputPhaseUsingType.Three)
                {
                    m_PhaseCount = 3;
                }
                
                // Names are taken only for indices below ProtectVectorsCount, so m_Labels may end
                // up shorter than m_PhaseCount.
                for (int i = m_FirstIndex; i < m_FirstIndex + m_PhaseCount; i++)
                {
                    if(i<m_CurrentProtectDesc.ProtectVectorsCount)
                    {
                        m_Labels.Add(m_CurrentProtectDesc.ProtectVectors[i].VectorName);
                    }
                }
            }
        }

      
        /// <summary>
        /// Same range rule as a single vector, but it covers the largest finite magnitude among all
        /// phases. Example: phase values 3, NaN and -7 with m_MaxChar 5 give maxZ 7, so both axes
        /// run from -7 to 7.
        /// </summary>
        private void CalcMax()
        {
            double maxZ = 1E-6;
           
                for (int i = 0; i < m_PhaseCount; i++)
                {
                    if (m_AnalogueData.Count > (m_FirstIndex + i) && !(float.IsNaN(m_AnalogueData[(m_FirstIndex + i)].Value) || float.IsInfinity(m_AnalogueData[(m_FirstIndex + i)].Value)) &&
                      Math.Abs(m_AnalogueData[(m_FirstIndex + i)].Value) >= maxZ)
                    {
                        maxZ = Math.Abs(m_AnalogueData[(m_FirstIndex + i)].Value);
                    }
                }
            

            if (m_MaxChar > maxZ)
            {
                maxZ = m_MaxChar;
            }

            // Bounds are reassigned only when the range has changed.
            if (maxZ != MaxX)
            {
                AutoScale = false;
                MaxX = maxZ;
                MinX = -maxZ;
                MaxY = maxZ;
                MinY = -maxZ;
                AutoScale = true;
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Draws both axes through (cx, cy) across the whole control, each ending in a 5-pixel
        /// arrowhead at the right edge and the top edge.
        /// </summary>
        public override void DrawAxis(System.Drawing.Graphics g)
        {
           
            // Рисуем ось R
            g.DrawLine(Pens.Black, 0, cy, w, cy);

            g.DrawLine(Pens.Black, w - 5, cy - 2, w, cy);
            g.DrawLine(Pens.Black, w - 5, cy + 2, w, cy);

            // Рисуем ось Х
            g.DrawLine(Pens.Black, cx, 0, cx, h);

            g.DrawLine(Pens.Black, cx - 2, 5, cx, 0);
            g.DrawLine(Pens.Black, cx + 2, 5, cx, 0);
        }
        /// <summary>
        /// Рисует обозначения углов на концах осей
        /// </summary>
        /// <param name="g"></param>
        public override void DrawLabels(Graphics g)
        {
            // Labels the axis ends with 90, 180, 270 and 360 minus AxisAngle, wrapped into 0..359
            // because C# remainder can be negative. Example: AxisAngle 0 gives 90 at the top, 180
            // on the left, 270 at the bottom and 0 on the right.
            int nDegree = (int)((90 - AxisAngle) % 360);
            if (nDegree < 0)
                nDegree = 360 + nDegree;
            string stext = nDegree.ToString();
            SizeF ssz = g.MeasureString(stext, GraphControl.Font);
            g.DrawString(stext, GraphControl.Font, Brushes.Black, (float)(cx - ssz.Width - 5), (float)(5));
            g.DrawEllipse(Pens.Black, (float)(cx - ssz.Width + 1), (float)2, (float)3, (float)3);

            nDegree = (int)((180 - AxisAngle) % 360);
            if (nDegree < 0)
                nDegree = 360 + nDegree;
            stext = nDegree.ToString();
            ssz = g.MeasureString(stext, GraphControl.Font);
            g.DrawString(stext, GraphControl.Font, Brushes.Black, (float)1, (float)(cy + 5));
            g.DrawEllipse(Pens.Black, (float)(1 + ssz.Width), (float)(cy + 2), (float)3, (float)3);

            nDegree = (int)((270 - AxisAngle) % 360);
            if (nDegree < 0)
                nDegree = 360 + nDegree;
            stext = nDegree.ToString();
            ssz = g.MeasureString(stext, GraphControl.Font);
            g.DrawString(stext, GraphControl.Font, Brushes.Black, (float)(cx - ssz.Width - 5), (float)(h - 1 - ssz.Height));
            g.DrawEllipse(Pens.Black, (float)(cx - 5), (float)(h - ssz.Height - 4), (float)3, (float)3);

            nDegree = (int)((360 - AxisAngle) % 360);
            if (nDegree < 0)
                nDegree = 360 + nDegree;
            stext = nDegree.ToString();
            ssz = g.MeasureString(stext, GraphControl.Font);
            g.DrawString(stext, GraphControl.Font, Brushes.Black, (float)(w - ssz.Width - 5), (float)(cy + 5));
            g.DrawEllipse(Pens.Black, (float)(w - 5), (float)(cy + 2), (float)3, (float)3);
        }

        public override void Draw(Graphics g)
        {
            // Prints MaxX to three decimals just above the horizontal axis at the pixel where X
            // equals MaxX.
            string smTop = string.Format("{0:F3}", MaxX);
            SizeF tsTop = g.MeasureString(smTop, GraphControl.Font);
            g.DrawString(smTop, GraphControl.Font, Brushes.Black, (float)(cx + MaxX * ScaleX) - 1 - tsTop.Width, cy - 1 - tsTop.Height);

            // nCount counts segments, and every third closes a vector. ptVect is that vector's
            // first point, the shaft start. Example: if only phases 0 and 2 are valid, m_ZPhase is
            // {0, 2}, so after the sixth segment nCount/3-1 = 1 selects phase 2 and m_Labels[2].
            var ptVect = new PointF(0,0);
            int nCount = 0;
            for (int k = 0; k < m_ZPoint.Count; k += 2)
            {
                if (nCount%3 == 0)
                {
                    ptVect = m_ZPoint[k];
                }
                 g.DrawLine(Pens.Black, m_ZPoint[k], m_ZPoint[k + 1]);
                 nCount ++;
                if (nCount%3 == 0)
                {
                    // Each vector keeps the phase it was built from, so a skipped phase does not
                    // move labels. An index beyond m_Labels throws here. That exception is caught
                    // and logged in OnPaint.
                    g.DrawString(m_Labels[m_ZPhase[nCount/3-1]], GraphControl.Font, Brushes.Black, ptVect);
                }
            }
        }

        private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                // The range is recomputed before drawing on every paint.
                CalcMax();
                if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                    e.Graphics.Clear(GraphControl.BackColor);

                if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
                    DrawAxis(e.Graphics);

                if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                    DrawLabels(e.Graphics);

                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    // The circle is drawn before the vectors so they lie on top.
                    DrawCharachteristic(e.Graphics);
                    Draw(e.Graphics);
                }
            }
            catch (Exception exception)
            {
                // Any drawing failure, including a missing label, is logged and the rest of this
                // paint is skipped.
                DebugManager.AppendDebugMessageWithLevel(Properties.Resources.ZGraph_ErrorDrawingZProtection, exception, DebugLevel.Error);
            }
        }

        private void DrawCharachteristic(Graphics g)
        {
            // Draws the single circle as a closed polygon through its pixel points.
            g.DrawPolygon(Pens.Black, m_ScaledCirclePoints.ToArray());
        }


        /// <summary>
        /// The byte payload is not read. Vectors come from m_AnalogueData, and Invalidate queues a
        /// repaint that runs OnPaint.
        /// </summary>
        public override void Visit(System.Collections.Generic.List<byte> data)
        {
            CalculateData();
            GraphControl.Invalidate();
        }

        /// <summary>
        /// Both lists are cleared first, so a phase that is missing, NaN or infinite just has no
        /// vector this time. Pixels use the scales current at this call, so after a resize the
        /// vectors move only on the next Visit.
        /// </summary>
        public override void CalculateData()
        {
            int nIndex = m_FirstIndex;
            m_ZPoint.Clear();
            m_ZPhase.Clear();
            for (int i = 0; i < m_PhaseCount; i++)
            {
                if (m_AnalogueData.Count > (nIndex + i) && !(float.IsNaN(m_AnalogueData[nIndex + i].Value) || float.IsInfinity(m_AnalogueData[nIndex + i].Value)))
                {
                    // Adding the phase number before its six points keeps m_ZPhase aligned with
                    // m_ZPoint for Draw.
                    m_ZPhase.Add(i);
                    m_ZPoint.Add(new PointF(cx, cy));
                    // Converts polar to pixels with Y flipped for screen coordinates. Example:
                    // value 2, angle 0 and ScaleX 20 put the tip 40 pixels right of the center.
                    double Arg = m_AnalogueData[nIndex + i].Angle*Math.PI/180.0;
                    var pt = new PointF((float)(cx + ScaleX * m_AnalogueData[nIndex + i].Value * Math.Cos(Arg)),
                                         (float)(cy - ScaleY * m_AnalogueData[nIndex + i].Value * Math.Sin(Arg)));
                    m_ZPoint.Add(pt);
                    m_ZPoint.Add(pt);
                    // Each barb ends 10 pixels from the tip, 20 degrees either side of the shaft
                    // and pointing back. Example: angle 0 gives (tip.X-9.4, tip.Y±3.4).
                    Arg = (70 - m_AnalogueData[nIndex + i].Angle)*Math.PI/180.0;
                    m_ZPoint.Add(new PointF((float) (pt.X - 10*Math.Sin(Arg)), (float) (pt.Y + 10*Math.Cos(Arg))));
                    m_ZPoint.Add(pt);
                    Arg = (70 + m_AnalogueData[nIndex + i].Angle)*Math.PI/180.0;

                        m_ZPoint.Add(new PointF((float) (pt.X - 10*Math.Sin(Arg)), (float) (pt.Y - 10*Math.Cos(Arg))));
                }
            }
        }

        /// <summary>
        /// Maps the circle from setting units to pixels about (cx, cy), flipping Y, and rebuilds
        /// the list each time.
        /// </summary>
        private void ReCalcPoints()
        {
            m_ScaledCirclePoints.Clear();

            foreach (var point in m_CirclePoints)
            {
                m_ScaledCirclePoints.Add(new PointF((float)(cx + ScaleX * point.X), (float)(cy - ScaleY * point.Y)));
            }
        }

        /// <summary>
        /// After the base recomputes the scales, both are set to the smaller one so the circle
        /// keeps its shape. The circle's pixels are then refreshed.
        /// </summary>
        public override void ReScale()
        {
            base.ReScale();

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
        /// Returns the same circle Initialize builds, for the given protection, as one polygon
        /// entry. Returns an empty list for null; otherwise Settings needs entries at indices 0 to
        /// 2.
        /// </summary>
        public static System.Collections.Generic.List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            var ret = new System.Collections.Generic.List<ProtCharacteristicData>();
            if (czgprotect != null)
            {
                double zsr = czgprotect.Settings[ZsrIndex].Value;
                double zsm = czgprotect.Settings[ZsmIndex].Value;
                double fi = czgprotect.Settings[FiIndex].Value;

                double z = (zsr + zsm) / 2.0;
                double Arg = fi * Math.PI / 180.0;

                double x0 = (z - zsm) * Math.Cos(Arg);
                double y0 = (z - zsm) * Math.Sin(Arg);

                var pts = new System.Collections.Generic.List<PointF>();
                for (int i = 0; i < m_Points; i++)
                {
                    Arg = 2 * Math.PI / m_Points * i;
                    var pType = new PointF((float)(z * Math.Cos(Arg) + x0), (float)(z * Math.Sin(Arg) + y0));
                    pts.Add(pType);
                }
                ret.Add(new ProtCharacteristicData(pts.ToArray(), LineType.PolyGon));
            }
            return ret;
        }

        /// <summary>
        /// The handlers are removed only when GraphControl is set.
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
        #endregion
    }
}
