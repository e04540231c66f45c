/*
 * Draws a four-cornered characteristic on a WinForms control, with one or more measured vectors
 * drawn as arrows from the centre. Assigning czgProtect builds the polygon from five setting
 * values, records its largest coordinate, converts it to pixels, and lists the vectors with their
 * byte offsets. Visit decodes each vector's components from a data buffer into amplitude and
 * angle, then CalculateData turns these into arrow segments and a repaint is queued. OnPaint
 * recomputes square axis limits and draws the axes, labels, polygon and arrows. The setter, Visit,
 * CalculateData and the drawing methods all share m_Vectors, the scale values and the centre point
 * cx, cy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARM.Classes;
using Melrevio.ARMLib.Debug;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.UUtils;
using Melrevio.ARM.Properties;

namespace Melrevio.ARM.ARMGraph
{
  public class ZLGraph : ProtectGraphic
  {
    /// <summary>
    /// These are positions in UstavkaList read by GetCharacteristic. It reads up to FiIndex, so the
    /// list needs at least five entries.
    /// </summary>
    public static int X1Index = 0;
    public static int X2Index = 1;
    public static int R1Index = 2;
    public static int R2Index = 3;
    public static int FiIndex = 4;
    public static int m_Points = 100;
    /// <summary>
    /// Holds the characteristic polygons in setting units, one list per ProtCharacteristicData.
    /// m_ScaledCirclePoints holds the same points in pixels and is rebuilt by ReCalcPoints.
    /// </summary>
    private readonly List<List<PointF>> m_CirclePoints = new List<List<PointF>>();
    private readonly List<List<PointF>> m_ScaledCirclePoints = new List<List<PointF>>();
    /// <summary>
    /// Stores segments as consecutive start/end pairs, three per vector (the shaft and two
    /// arrowhead strokes), so its count stays even.
    /// </summary>
    private readonly List<PointF> m_ZPoint = new List<PointF>();
    /// <summary>
    /// Holds the largest absolute X or Y over the characteristic points. CalcMax uses it as a lower
    /// bound for the axis limits.
    /// </summary>
    private double m_MaxChar;
    private CZGProtect m_czgProtect;

    public CZGProtect czgProtect
    {
      get { return m_czgProtect; }
      set
      {
        // Only a different reference triggers the rebuild. Assigning the same object again keeps
        // the existing points and vectors.
        if (m_czgProtect != value)
        {
          m_czgProtect = value;
          if (m_czgProtect != null)
          {
            // Tracks the largest coordinate so the axis limit covers the whole shape. For example,
            // a corner at (-12, 5) raises m_MaxChar to at least 12.
            List<ProtCharacteristicData> charlist = GetCharacteristic(m_czgProtect);
            m_CirclePoints.Clear();
            for (int i = 0; i < charlist.Count; i++)
            {
              m_CirclePoints.Add(new List<PointF>(charlist[i].Points));
              for (int j = 0; j < charlist[i].Points.Length; j++)
              {
                if (Math.Abs(charlist[i].Points[j].X) > m_MaxChar)
                   m_MaxChar = Math.Abs(charlist[i].Points[j].X);
                if (Math.Abs(charlist[i].Points[j].Y) > m_MaxChar)
                   m_MaxChar = Math.Abs(charlist[i].Points[j].Y);
              }
            }

            ReCalcPoints();
            m_Vectors.Clear();
            for (int i = 0; i < m_czgProtect.InputList.Count; i++)
            {
              CZGVector vect = m_czgProtect.InputList[i].Binding;
              if (vect != null)
              {
                // A three-phase input adds three consecutive VectorList entries, starting at the
                // bound vector; any other input adds only the bound vector. For example, a binding
                // at list position 4 adds positions 4, 5 and 6. At the end of the list the last
                // vector is added again for the remaining phases.
                int ModuleIndex = 1;
                if (m_czgProtect.InputList[i].PhaseUsing == ProtectInputPhaseUsingType.Three)
                {
                  ModuleIndex = 3;
                }
                int lastCalculatedVectorIndex = vect.Index;
                for (int t = 0; t < ModuleIndex; t++)
                {
                  ProtectVectorData vData = new ProtectVectorData();
                  vData.K = vect.Transformation;
                  CZGVector sourcevect = vect;
                  // For a virtual vector the byte offset comes from its source vector's index. The
                  // pair still stores the virtual vector itself, so Visit can apply its own
                  // conversion.
                  CZGVirtualVector virtualVector = vect as CZGVirtualVector;
                  if (virtualVector != null)
                  {
                    sourcevect = virtualVector.SourceVector;
                  }
                  vData.Offset = CommFunc.CalcXYIndex(m_czgConfig, 0, m_czgConfig.VectorList.Count - 1, sourcevect.Index);
                  m_Vectors.Add(new ProtVectPair(vect, vData));
                  if ((m_czgConfig.VectorList.IndexOf(vect) + 1) < m_czgConfig.VectorList.Count)
                  {
                    vect = m_czgConfig.VectorList[m_czgConfig.VectorList.IndexOf(vect) + 1];
                    lastCalculatedVectorIndex = vect.Index;
                  }
                }

              }
              else
              {
                  // An unbound input is logged and adds no vector, which changes how CalculateData
                  // splits m_Vectors into halves.
                  DebugManager.AppendDebugMessageWithLevel(Resources.ZLGraph_ZeroVectorWhenDrawingResistanceRelay,
                  DebugLevel.Error);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Assigning through the property runs the full setup described above. With a null control the
    /// data is still built, but no resize or paint handlers are attached.
    /// </summary>
    public ZLGraph(Control c, CZGConfig czgconfig, CZGProtect czgprotect)
      : base(c, czgconfig)
    {
      czgConfig = czgconfig;
      czgProtect = czgprotect;
      AxisAngle = 0;
      if (c == null)
        return;
      cx = c.Width / 2;
      cy = c.Height / 2;
      c.Resize += OnResize;
      c.Paint += OnPaint;
    }

    /// <summary>
    /// Makes the axes a square symmetric about the origin, sized to the larger of the largest
    /// vector Value and m_MaxChar. The starting value 0.000001 keeps the limits nonzero when every
    /// value is zero. The limits are written only when the maximum has changed, and AutoScale is
    /// switched back on after all four are set.
    /// </summary>
    private void CalcMax()
    {
      double max = 0.000001;
      for (int i = 0; i < m_Vectors.Count; i++)
      {
        if (Math.Abs(m_Vectors[i].ProtectVectorData.Value) >= max)
          max = Math.Abs(m_Vectors[i].ProtectVectorData.Value);
      }
      if (m_MaxChar > max)
        max = m_MaxChar;
      if (max != MaxX)
      {
        AutoScale = false;
        MaxX = max;
        MinX = -max;
        MaxY = max;
        MinY = -max;
        AutoScale = true;
      }
    }

    private void OnResize(object sender, EventArgs e)
    {
      ReScale();
    }

    /// <summary>
    /// Axes cross at the control centre and get small arrowheads at their right and top ends.
    /// </summary>
    public override void DrawAxis(Graphics g)
    {
      g.DrawLine(Pens.Black, 0, cy, w, cy);
      g.DrawLine(Pens.Black, w - 5, cy - 2, w, cy);
      g.DrawLine(Pens.Black, w - 5, cy + 2, w, cy);

      g.DrawLine(Pens.Black, cx, 0, cx, h);
      g.DrawLine(Pens.Black, cx - 2, 5, cx, 0);
      g.DrawLine(Pens.Black, cx + 2, 5, cx, 0);
    }

    /// <summary>
    /// Labels each axis end with its direction angle offset by AxisAngle and wrapped into 0..359.
    /// For example, with AxisAngle 120 the top gives (90-120)%360 = -30, which is corrected to 330.
    /// </summary>
    public override void DrawLabels(Graphics g)
    {
      int tmp = (int)((90 - AxisAngle) % 360);
      if (tmp < 0)
        tmp = 360 + tmp;
      string s = tmp.ToString();
      SizeF sz = g.MeasureString(s, GraphControl.Font);
      g.DrawString(s, GraphControl.Font, Brushes.Black, cx - sz.Width - 5, 5);
      g.DrawEllipse(Pens.Black, cx - sz.Width + 1, 2, 3, 3);

      tmp = (int)((180 - AxisAngle) % 360);
      if (tmp < 0)
        tmp = 360 + tmp;
      s = tmp.ToString();
      sz = g.MeasureString(s, GraphControl.Font);
      g.DrawString(s, GraphControl.Font, Brushes.Black, 1, cy + 5);
      g.DrawEllipse(Pens.Black, 1 + sz.Width, cy + 2, 3, 3);

      tmp = (int)((270 - AxisAngle) % 360);
      if (tmp < 0)
        tmp = 360 + tmp;
      s = tmp.ToString();
      sz = g.MeasureString(s, GraphControl.Font);
      g.DrawString(s, GraphControl.Font, Brushes.Black, cx - sz.Width - 5, h - 1 - sz.Height);
      g.DrawEllipse(Pens.Black, cx - 5, h - sz.Height - 4, 3, 3);

      tmp = (int)((360 - AxisAngle) % 360);
      if (tmp < 0)
        tmp = 360 + tmp;
      s = tmp.ToString();
      sz = g.MeasureString(s, GraphControl.Font);
      g.DrawString(s, GraphControl.Font, Brushes.Black, w - sz.Width - 5, cy + 5);
      g.DrawEllipse(Pens.Black, w - 5, cy + 2, 3, 3);
    }

    /// <summary>
    /// Prints MaxX with three decimals just above and left of the positive X limit, then draws
    /// m_ZPoint two points at a time.
    /// </summary>
    public override void Draw(Graphics g)
    {
      string s = string.Format("{0:F3}", MaxX);
      SizeF sz = g.MeasureString(s, GraphControl.Font);
      g.DrawString(s, GraphControl.Font, Brushes.Black, (float)(cx + MaxX * ScaleX) - 1 - sz.Width, cy - 1 - sz.Height);

      for (int i = 0; i < m_ZPoint.Count; i += 2)
        g.DrawLine(Pens.Black, m_ZPoint[i], m_ZPoint[i + 1]);

    }

    /// <summary>
    /// Limits are recomputed on every paint before anything is drawn. The DrawParts flags pick
    /// which layers appear. Any exception is logged rather than leaving the paint handler.
    /// </summary>
    private void OnPaint(object sender, PaintEventArgs e)
    {
      try
      {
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
        DebugManager.AppendDebugMessageWithLevel(Resources.ZLGraph_ErrorDrawingResistanceRelay, ex, DebugLevel.Error);
      }
    }

    /// <summary>
    /// DrawPolygon closes each shape, so the last corner joins the first.
    /// </summary>
    private void DrawCharachteristic(Graphics g)
    {
      for (int i = 0; i < m_ScaledCirclePoints.Count; i++)
        g.DrawPolygon(Pens.Black, m_ScaledCirclePoints[i].ToArray());
    }

    /// <summary>
    /// Converts each vector's raw components into amplitude and angle, then scales the amplitude
    /// according to the vector's kind. Real, calculated and protect vectors follow one pattern: a
    /// frequency from harmonic number and decimation, a factor from GetKaf, and the sensor
    /// input/output ratio give Ch_amp_abs. Dividing by Nominal gives Ch_amp, and multiplying by
    /// Transformation gives Amplitude. A zero sensor output or Nominal leaves Ch_amp_abs and Ch_amp
    /// at 0.
    /// </summary>
    public override void Visit(List<byte> data)
    {
      ADC_XY adc;
      foreach (ProtVectPair vectpair in m_Vectors)
      {
        CZGVector vect = vectpair.CZGVector;
        // Each ushort is cast to short, so raw values above 32767 become negative components.
        adc = new ADC_XY(
          (short)Utils.ByteArrayToUShort(data, vectpair.ProtectVectorData.Offset + 4),
          (short)Utils.ByteArrayToUShort(data, vectpair.ProtectVectorData.Offset + 6));
        double val = Common.Common.GetAmplitude(adc.X, adc.Y);
        vectpair.ProtectVectorData.Angle = Common.Common.GetAngleAmplitude(adc.X, adc.Y);

        CZGRealVector realVect = vect as CZGRealVector;
        if (realVect != null)
        {
          double ch_amp = 0;
          double ch_amp_abs = 0;
          double frequency = (50 * realVect.HarmonicNumber / (vect.GetDecimationCount()));
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
          if (vect.GetSensorOutputValue() != 0 && vect.Nominal != 0)
          {
            ch_amp_abs = (val * kaf * 16 * vect.GetSensorInputValue() / vect.GetSensorOutputValue());
            ch_amp = ch_amp_abs / vect.Nominal;
          }
          vectpair.ProtectVectorData.Ch_amp = ch_amp;
          vectpair.ProtectVectorData.Ch_amp_abs = ch_amp_abs;
          vectpair.ProtectVectorData.Amplitude = ch_amp_abs * realVect.Transformation;

        }
        else if (vect is CZGCalculatedVector)
        {
          CZGCalculatedVector calcVect = vect as CZGCalculatedVector;
          // The calculated vector's function supplies an extra IndicationCoeff, which multiplies
          // the raw amplitude first. A null entry leaves the factor at 1.
          LZGVectorFunction proFunc = m_czgConfig.LZGConfig.VectorFunctionList[calcVect.Function.Index];
          double coef = 1;
          if (proFunc != null)
            coef = proFunc.IndicationCoeff;
          val *= coef;
          double ch_amp = 0;
          double ch_amp_abs = 0;
          double frequency = (50 * calcVect.GetHarmonicNumber() / (calcVect.GetDecimationCount()));
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
          if (calcVect.GetSensorOutputValue() != 0 && calcVect.Nominal != 0)
          {
            ch_amp_abs = (val * kaf * 16 * calcVect.GetSensorInputValue() / calcVect.GetSensorOutputValue());
            ch_amp = ch_amp_abs / calcVect.Nominal;
          }
          vectpair.ProtectVectorData.Ch_amp = ch_amp;
          vectpair.ProtectVectorData.Ch_amp_abs = ch_amp_abs;
          vectpair.ProtectVectorData.Amplitude = ch_amp_abs * calcVect.Transformation;
        }
        else if (vect is CZGProtectVector)
        {
          CZGProtectVector proVect = vect as CZGProtectVector;
          double ch_amp = 0;
          double ch_amp_abs = 0;
          double frequency = (50 * proVect.HarmonicNumber / (proVect.DecimationCount));
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);

          if (proVect.SensorOutputValue != 0 && proVect.Nominal != 0)
          {
            // Protect vectors carry their own IndicationCoeff, which is applied inside the
            // conversion here.
            ch_amp_abs = (val * kaf * 16 * proVect.SensorInputValue * proVect.IndicationCoeff / proVect.SensorOutputValue);
            ch_amp = ch_amp_abs / proVect.Nominal;
          }
          vectpair.ProtectVectorData.Ch_amp = ch_amp;
          vectpair.ProtectVectorData.Ch_amp_abs = ch_amp_abs;
          vectpair.ProtectVectorData.Amplitude = ch_amp_abs * proVect.Transformation;
        }
        else if (vect is CZGVirtualVector)
        {
          // Virtual vectors convert using their source vector's sensor values. Unlike the other
          // kinds, a zero Nominal leaves Ch_amp equal to the absolute value instead of 0.
          CZGVirtualVector virt = vect as CZGVirtualVector;
          if (virt != null)
          {
            double drvalue = 0;
            double polValue = 0;
            double srcfrequency = 0;
            srcfrequency = (50 * virt.SourceVector.GetHarmonicNumber() / (virt.SourceVector.GetDecimationCount()));
            double srckaf = CommFunc.GetKaf(m_czgConfig, srcfrequency);
            if (virt.SourceVector.GetSensorOutputValue() != 0)
            {
              polValue = (val * srckaf * 16 * virt.SourceVector.GetSensorInputValue() / virt.SourceVector.GetSensorOutputValue());
            }
            if (virt.Nominal != 0)
            {
              drvalue = (polValue / virt.Nominal);
            }
            else
            {
              drvalue = polValue;
            }
            vectpair.ProtectVectorData.Ch_amp = drvalue;
            vectpair.ProtectVectorData.Ch_amp_abs = polValue;
            vectpair.ProtectVectorData.Amplitude = polValue * virt.Transformation;
          }
        }
      }

      // The arrows are rebuilt only after every vector is decoded. Invalidate queues a repaint,
      // and OnPaint then draws the new segments.
      CalculateData();
      GraphControl.Invalidate();
    }
    /// <summary>
    /// With a single protect input, each vector is drawn from its own absolute amplitude and angle.
    /// Otherwise the i-th vector of the second half is divided by the i-th of the first, giving a
    /// ratio and an angle difference. For example, first-half amplitude 20 at 0° and second-half
    /// amplitude 100 at 60° give a point of length 5 at 60°.
    /// </summary>
    public override void CalculateData()
    {
      bool isEarthFault = m_czgProtect.InputList.Count == 1;
      m_ZPoint.Clear();
      if (isEarthFault)
      {
        for (int i = 0; i < m_Vectors.Count; i++)
        {
          m_ZPoint.Add(new PointF((float)cx, (float)cy));
          double angle = m_Vectors[i].ProtectVectorData.Angle * Math.PI / 180;
          // Y is subtracted because screen Y grows downward while angles are measured
          // counter-clockwise.
          PointF p = new PointF(
            (float)(cx + ScaleX * m_Vectors[i].ProtectVectorData.Ch_amp_abs * Math.Cos(angle)),
            (float)(cy - ScaleY * m_Vectors[i].ProtectVectorData.Ch_amp_abs * Math.Sin(angle)));
          m_ZPoint.Add(p);

          m_ZPoint.Add(p);
          // Two 10-pixel strokes lie 20° either side of the reversed shaft. For example, a shaft
          // at 0° gets strokes pointing toward 160° and 200°.
          angle = (70 - m_Vectors[i].ProtectVectorData.Angle) * Math.PI / 180;
          m_ZPoint.Add(new PointF(
            (float)(p.X - 10 * Math.Sin(angle)),
            (float)(p.Y + 10 * Math.Cos(angle))));

          m_ZPoint.Add(p);
          angle = (70 + m_Vectors[i].ProtectVectorData.Angle) * Math.PI / 180;
          m_ZPoint.Add(new PointF(
            (float)(p.X - 10 * Math.Sin(angle)),
            (float)(p.Y - 10 * Math.Cos(angle))));

          // Value is the transformed Amplitude, while the arrow length uses Ch_amp_abs. CalcMax
          // reads Value to size the axes.
          m_Vectors[i].ProtectVectorData.Value = m_Vectors[i].ProtectVectorData.Amplitude;
        }
      }
      else
      {
        // The second half of m_Vectors is taken to mirror the first in order. With an odd count,
        // the last vector is left unpaired.
        int count = m_Vectors.Count / 2;
        double drAngle;
        double ch_amp=0.0;

        for (int i = 0; i < count; ++i)
        {
          drAngle = (m_Vectors[i + count].ProtectVectorData.Angle - m_Vectors[i].ProtectVectorData.Angle);
          // Skips the division when the first-half amplitude is near zero.
          if (m_Vectors[i].ProtectVectorData.Ch_amp_abs > 0.0000001)
          {
            ch_amp = (m_Vectors[i + count].ProtectVectorData.Ch_amp_abs / m_Vectors[i].ProtectVectorData.Ch_amp_abs);
          }
          // Only first-half entries receive the ratio as Value, and CalcMax then uses it for the
          // axis limit.
          m_Vectors[i].ProtectVectorData.Value = ch_amp;

          m_ZPoint.Add(new PointF((float)cx, (float)cy));
          PointF p = new PointF(
            (float)(cx + ScaleX * ch_amp * Math.Cos(drAngle * Math.PI / 180)),
            (float)(cy - ScaleY * ch_amp * Math.Sin(drAngle * Math.PI / 180)));
          m_ZPoint.Add(p);

          m_ZPoint.Add(p);

          m_ZPoint.Add(new PointF(
            (float)(p.X - 10 * Math.Sin((70 - drAngle) * Math.PI / 180)),
            (float)(p.Y + 10 * Math.Cos((70 - drAngle) * Math.PI / 180))));

          m_ZPoint.Add(p);
          m_ZPoint.Add(new PointF(
            (float)(p.X - 10 * Math.Sin((70 + drAngle) * Math.PI / 180)),
            (float)(p.Y - 10 * Math.Cos((70 + drAngle) * Math.PI / 180))));
        }
      }
    }

    /// <summary>
    /// Maps setting-space points to pixels around (cx, cy) with Y flipped. For example, ScaleX =
    /// ScaleY = 2 and cx = cy = 100 put (10, 5) at (120, 90).
    /// </summary>
    private void ReCalcPoints()
    {
      m_ScaledCirclePoints.Clear();
      for (int i = 0; i < m_CirclePoints.Count; i++)
      {
        List<PointF> plist = new List<PointF>();
        for (int j = 0; j < m_CirclePoints[i].Count; j++)
        {
          plist.Add(new PointF(
            (float)(cx + ScaleX * m_CirclePoints[i][j].X),
            (float)(cy - ScaleY * m_CirclePoints[i][j].Y)));
        }
        m_ScaledCirclePoints.Add(plist);
      }
    }

    /// <summary>
    /// Equalises the two scales by taking the smaller one, so the shape and the arrow angles are
    /// not stretched; for example, 3 and 2 both become 2. The pixel polygon is then rebuilt at the
    /// new scale.
    /// </summary>
    public override void ReScale()
    {
      base.ReScale();
      if (ScaleX < ScaleY)
        ScaleY = ScaleX;
      else
        ScaleX = ScaleY;
      ReCalcPoints();
    }

    /// <summary>
    /// Builds a quadrilateral with horizontal edges at heights x1 and x2. Its sides lean at fi
    /// degrees, shifted horizontally from r1 and r2 by |x / tan(fi)|. For example, x1=10, x2=-5,
    /// r1=-2, r2=8 and fi=45 give the corners (8,10), (18,10), (3,-5) and (-7,-5). A null protect
    /// yields an empty list.
    /// </summary>
    public static List<ProtCharacteristicData> GetCharacteristic(CZGProtect czgprotect)
    {
      List<ProtCharacteristicData> charlist = new List<ProtCharacteristicData>();
      if (czgprotect != null)
      {
        double x1 = czgprotect.UstavkaList[X1Index].Value;
        double x2 = czgprotect.UstavkaList[X2Index].Value;
        double r1 = czgprotect.UstavkaList[R1Index].Value;
        double r2 = czgprotect.UstavkaList[R2Index].Value;
        double fi = czgprotect.UstavkaList[FiIndex].Value;

        List<PointF> plist = new List<PointF>();
        plist.Add(new PointF(
                    (float)(r1 + Math.Abs(x1 / Math.Tan(fi * Math.PI / 180))),
                    (float)x1
                    ));
        plist.Add(new PointF(
                    (float)(r2 + Math.Abs(x1 / Math.Tan(fi * Math.PI / 180))),
                    (float)x1
                    ));
        plist.Add(new PointF(
                    (float)(r2 - Math.Abs(x2 / Math.Tan(fi * Math.PI / 180))),
                    (float)x2
                    ));
        plist.Add(new PointF(
                    (float)(r1 - Math.Abs(x2 / Math.Tan(fi * Math.PI / 180))),
                    (float)x2
                    ));
        charlist.Add(new ProtCharacteristicData(plist.ToArray(), LineType.PolyGon));
      }
      return charlist;
    }

    /// <summary>
    /// Removes the handlers attached in the constructor, so the control stops calling into this
    /// graph after disposal.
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
