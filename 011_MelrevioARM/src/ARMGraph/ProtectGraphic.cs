/*
 * Turns a raw sample buffer into per-vector amplitudes and angles, then into arrow geometry for a
 * vector diagram on a Windows Forms control. Visit, or its non-virtual twin VisitBase, reads an
 * X/Y pair for each entry of m_Vectors. It scales the magnitude by sensor ratios, a coefficient
 * from CommFunc.GetKaf and the vector's nominal and transformation values, and writes the results
 * into the ProtectVectorData objects the pairs share. It then calls the CalculateData hook and
 * invalidates the control so it repaints. The protected CalculateData overload reads the stored
 * amplitudes and angles to fill a point list with one arrow per vector, or one per vector pair
 * when the protection has more than one input.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;

using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.Common;
using static Melrevio.Common.Types;
using System.Drawing;
using Melrevio.UUtils;
using Melrevio.ARM.Classes;


namespace Melrevio.ARM.ARMGraph
{
  /// <summary>
  /// Adds to VectorData the Value that CalculateData(CZGProtect, ...) fills: either a vector's
  /// absolute amplitude or the amplitude ratio of a vector pair.
  /// </summary>
  public class ProtectVectorData : VectorData
  {  
    public bool Setted=false;
    public double Value; //актуально только для защит
  }

  /// <summary>
  /// Although this is a struct, ProtectVectorData is a class reference. Copies of a pair made by
  /// foreach or by the list indexer therefore still write into the same data object, which is how
  /// Visit and CalculateData update results in place.
  /// </summary>
  public struct ProtVectPair{
    public CZGVector CZGVector;
    public ProtectVectorData ProtectVectorData;
    public ProtVectPair(CZGVector czgvector, ProtectVectorData protectvectordata){
      CZGVector=czgvector;
      this.ProtectVectorData=protectvectordata; 
    }
  }

  public class ProtectGraphic : Graph
  {
    protected CZGConfig m_czgConfig = null;
    public CZGConfig czgConfig
    {
      get { return m_czgConfig; }
      set
      {
        if (m_czgConfig != value)
        {
          m_czgConfig = value;
        }
      }
    }
    /// <summary>
    /// Order matters: in the multi-input case of CalculateData, the first half and the second half
    /// of this list are paired by position.
    /// </summary>
    protected List<ProtVectPair> m_Vectors = new List<ProtVectPair>();

    /// <summary>
    /// Only stores the config, which Visit needs for GetKaf and the vector function list; m_Vectors
    /// starts empty, so Visit does nothing per vector until entries are added.
    /// </summary>
    public ProtectGraphic(System.Windows.Forms.Control c, CZGConfig czgconfig) : base(c) {
      m_czgConfig = czgconfig;
    }

    /// <summary>
    /// Hook that Visit runs after every amplitude and angle has been updated and just before the
    /// control is invalidated; the base version does nothing.
    /// </summary>
    public virtual void CalculateData(){}

    public virtual void Visit(System.Collections.Generic.List<byte> data)
    {
      ADC_XY v;
      foreach (var vpair in m_Vectors)
      {
        CZGVector czgvector = vpair.CZGVector;
        // X and Y are 16-bit values at Offset+4 and Offset+6; the cast to short reinterprets them
        // as signed in the default unchecked context, so 0xFFFF becomes -1.
        v = new ADC_XY((short)Utils.ByteArrayToUShort(data, vpair.ProtectVectorData.Offset + 4),
                      (short)Utils.ByteArrayToUShort(data, vpair.ProtectVectorData.Offset + 6));
        double m = Common.Common.GetAmplitude((double)v.X,(double)v.Y);
        // CalculateData converts this angle with PI/180, so it is treated as degrees.
        vpair.ProtectVectorData.Angle=Common.Common.GetAngleAmplitude(v.X,v.Y);
        CZGRealVector czgrealvector = czgvector as CZGRealVector;
        if (czgrealvector != null)
        {
          double cv = 0;
          double d = 0;
          // Example: harmonic 3 with decimation 1 gives 50*3/1 = 150; this value picks the
          // coefficient returned by GetKaf.
          double frequency = 50 * czgrealvector.HarmonicNumber / czgrealvector.GetDecimationCount();
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
          // If the sensor output or the nominal is zero, both d and cv stay 0 rather than dividing
          // by zero.
          if (czgrealvector.GetSensorOutputValue() != 0 && czgrealvector.Nominal != 0)
          {
            // Example: m=1000, kaf=1, input 5, output 1 gives d = 1000*1*16*5/1 = 80000; with
            // nominal 100, cv = 800, and with Transformation 10, Amplitude = 800000.
            d = m * kaf * 16 * czgrealvector.GetSensorInputValue() /
              czgrealvector.GetSensorOutputValue();
            cv = d / czgrealvector.Nominal;
          }
          vpair.ProtectVectorData.Ch_amp = cv;
          vpair.ProtectVectorData.Ch_amp_abs = d;
          vpair.ProtectVectorData.Amplitude =
            d * czgrealvector.Transformation;
        }
        else if (czgvector is CZGCalculatedVector)
        {
          CZGCalculatedVector czgcalculatedvector = czgvector as CZGCalculatedVector;
          // The function's IndicationCoeff scales the raw magnitude before the shared formula; a
          // null list entry leaves the factor at 1.
          LZGVectorFunction fun = m_czgConfig.LZGConfig.VectorFunctionList[
            czgcalculatedvector.Function.Index];
          double currentssketch = 1;
          if (fun != null)
          {
            currentssketch = fun.IndicationCoeff;
          }
          m *= currentssketch;
          double frequency = 50 * czgcalculatedvector.GetHarmonicNumber() /
            czgcalculatedvector.GetDecimationCount();
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
          double cv = 0;
          double d = 0;
          if (czgcalculatedvector.GetSensorOutputValue() != 0 && czgcalculatedvector.Nominal != 0)
          {
            d = m * kaf * 16 * czgcalculatedvector.GetSensorInputValue() /
              czgcalculatedvector.GetSensorOutputValue();
            cv = d / czgcalculatedvector.Nominal;
          }
          vpair.ProtectVectorData.Ch_amp = cv;
          vpair.ProtectVectorData.Ch_amp_abs = d;
          vpair.ProtectVectorData.Amplitude =
            d * czgcalculatedvector.Transformation;
        }
        else if (czgvector is CZGProtectVector)
        {
          CZGProtectVector czgProtectVector = czgvector as CZGProtectVector;
          double value = 0;
          double d = 0;
          double frequency = 50 * czgProtectVector.HarmonicNumber / czgProtectVector.DecimationCount;
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
          if (czgProtectVector.SensorOutputValue != 0 && czgProtectVector.Nominal != 0)
          {
            // Here the vector's own IndicationCoeff is part of the product, instead of a
            // function's coefficient being applied to m.
            d = m * kaf * 16 * czgProtectVector.SensorInputValue * czgProtectVector.IndicationCoeff /
              czgProtectVector.SensorOutputValue;
            value = d / czgProtectVector.Nominal;
          }
          vpair.ProtectVectorData.Ch_amp = value;
          vpair.ProtectVectorData.Ch_amp_abs = d;
          vpair.ProtectVectorData.Amplitude =
            d * czgProtectVector.Transformation;
        }
        else if (czgvector is CZGVirtualVector)
        {
          CZGVirtualVector czgVirtualVector = czgvector as CZGVirtualVector;
          if (czgVirtualVector != null)
          {
            double cv = 0;
            double d = 0;
            double frequency = 0;

            // Frequency and sensor ratio come from SourceVector, while Nominal and Transformation
            // are the virtual vector's own.
            frequency = 50 * czgVirtualVector.SourceVector.
              GetHarmonicNumber() / czgVirtualVector.SourceVector.
              GetDecimationCount();
            // Only the sensor output guards d here, so a zero nominal does not stop d from being
            // computed.
            if (czgVirtualVector.SourceVector.GetSensorOutputValue() != 0)
            {
              double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
              d = m * kaf * 16 * czgVirtualVector.SourceVector.
                GetSensorInputValue() / czgVirtualVector.SourceVector.GetSensorOutputValue();
            }
            if (czgVirtualVector.Nominal != 0)
            {
              cv = d / czgVirtualVector.Nominal;
            }
            else
            {
              cv = d;
            }
            vpair.ProtectVectorData.Ch_amp = cv;
            vpair.ProtectVectorData.Ch_amp_abs = d;
            vpair.ProtectVectorData.Amplitude =
              d * czgVirtualVector.Transformation;
          }
        }
      }
      // Must follow the loop so that derived geometry sees fresh amplitudes; Invalidate comes last
      // so the repaint uses that geometry.
      CalculateData();
      GraphControl.Invalidate();
    }
    /// <summary>
    /// Same computation as Visit but non-virtual, so a derived class that overrides Visit can still
    /// run the base pass.
    /// </summary>
    protected void VisitBase(System.Collections.Generic.List<byte> data)
    {
      ADC_XY v;
      foreach (var vpair in m_Vectors) {
        CZGVector czgvector = vpair.CZGVector;
        v = new ADC_XY((short) Utils.ByteArrayToUShort(data, vpair.ProtectVectorData.Offset + 4),
                       (short) Utils.ByteArrayToUShort(data, vpair.ProtectVectorData.Offset + 6));
        double m = Common.Common.GetAmplitude((double)v.X,(double)v.Y);
        vpair.ProtectVectorData.Angle=Common.Common.GetAngleAmplitude(v.X,v.Y);
        CZGRealVector czgrealvector = czgvector as CZGRealVector;
        if (czgrealvector != null) {
          double cv = 0;
          double d = 0;
          double frequency = 50 * czgrealvector.HarmonicNumber / czgrealvector.GetDecimationCount();
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
          if (czgrealvector.GetSensorOutputValue() != 0 && czgrealvector.Nominal != 0) {
            d = m * kaf * 16 * czgrealvector.GetSensorInputValue() /
              czgrealvector.GetSensorOutputValue();
            cv = d / czgrealvector.Nominal;
          }
          vpair.ProtectVectorData.Ch_amp = cv;
          vpair.ProtectVectorData.Ch_amp_abs = d;
          vpair.ProtectVectorData.Amplitude =
            d * czgrealvector.Transformation;
        }
        else if (czgvector is CZGCalculatedVector) {
          CZGCalculatedVector czgcalculatedvector = czgvector as CZGCalculatedVector;
          LZGVectorFunction fun = m_czgConfig.LZGConfig.VectorFunctionList[
            czgcalculatedvector.Function.Index];
          double currentssketch = 1;
          if (fun != null) {
            currentssketch = fun.IndicationCoeff;
          }
          m *= currentssketch;
          double frequency = 50 * czgcalculatedvector.GetHarmonicNumber() /
            czgcalculatedvector.GetDecimationCount();
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
          double cv = 0;
          double d = 0;
          if (czgcalculatedvector.GetSensorOutputValue() != 0 && czgcalculatedvector.Nominal != 0) {
            d = m * kaf * 16 * czgcalculatedvector.GetSensorInputValue() /
              czgcalculatedvector.GetSensorOutputValue();
            cv = d / czgcalculatedvector.Nominal;
          }
          vpair.ProtectVectorData.Ch_amp = cv;
          vpair.ProtectVectorData.Ch_amp_abs = d;
          vpair.ProtectVectorData.Amplitude =
            d * czgcalculatedvector.Transformation;
        }
        else if (czgvector is CZGProtectVector) {
          CZGProtectVector czgProtectVector = czgvector as CZGProtectVector;
          double value = 0;
          double d = 0;
          double frequency = 50 * czgProtectVector.HarmonicNumber / czgProtectVector.DecimationCount;
          double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
          if (czgProtectVector.SensorOutputValue != 0 && czgProtectVector.Nominal != 0) {
            d = m * kaf * 16 * czgProtectVector.SensorInputValue * czgProtectVector.IndicationCoeff /
              czgProtectVector.SensorOutputValue;
            value = d / czgProtectVector.Nominal;
          }
          vpair.ProtectVectorData.Ch_amp = value;
          vpair.ProtectVectorData.Ch_amp_abs = d;
          vpair.ProtectVectorData.Amplitude =
            d * czgProtectVector.Transformation;
        }
        else if (czgvector is CZGVirtualVector) {
          CZGVirtualVector czgVirtualVector = czgvector as CZGVirtualVector;
          if (czgVirtualVector != null) {
            double cv = 0;
            double d = 0;
            double frequency = 0;

            frequency = 50 * czgVirtualVector.SourceVector.
              GetHarmonicNumber() / czgVirtualVector.SourceVector.
              GetDecimationCount();
            if (czgVirtualVector.SourceVector.GetSensorOutputValue() != 0) {
              double kaf = CommFunc.GetKaf(m_czgConfig, frequency);
              d = m * kaf * 16 * czgVirtualVector.SourceVector.
                GetSensorInputValue() / czgVirtualVector.SourceVector.GetSensorOutputValue();
            }
            if (czgVirtualVector.Nominal != 0) {
              cv = d / czgVirtualVector.Nominal;
            }
            else {
              cv = d;
            }
            vpair.ProtectVectorData.Ch_amp = cv;
            vpair.ProtectVectorData.Ch_amp_abs = d;
            vpair.ProtectVectorData.Amplitude =
              d * czgVirtualVector.Transformation;
          }
        }
      }
      CalculateData();
      GraphControl.Invalidate();
    }

    /// <summary>
    /// Rebuilds m_ZPoint from the amplitudes and angles left by Visit, so it is meaningful only
    /// after a Visit pass. Throws on null arguments; otherwise the list is cleared before any point
    /// is added.
    /// </summary>
    protected void CalculateData(CZGProtect czgProtect, System.Collections.Generic.IList<System.Drawing.PointF> m_ZPoint)
    {
      if (czgProtect == null)
        throw new ArgumentNullException("czgProtect");
      if (m_ZPoint == null)
        throw new ArgumentNullException("m_ZPoint");
      // A single input means each vector is drawn on its own; with any other count, vectors are
      // paired by position.
      bool noRele = (czgProtect.InputList.Count == 1);
      m_ZPoint.Clear();
      int i;
      double a;
      System.Drawing.PointF p;
      if (noRele)
      {
        // Each vector adds six points as three start/end pairs: the shaft from (cx, cy) to the tip
        // p, then two head strokes that start at p.
        for (i = 0; i < m_Vectors.Count; i++)
        {
          m_ZPoint.Add(new PointF((float)cx,(float)cy));
          a = m_Vectors[i].ProtectVectorData.Angle * Math.PI / 180;
          // Screen y grows downward, so subtracting the sine term makes a positive angle point up;
          // for example, angle 90, Ch_amp_abs 2 and ScaleY 10 put the tip 20 units above centre.
          p = new PointF((float)(cx + ScaleX * m_Vectors[i].ProtectVectorData.Ch_amp_abs * Math.Cos(a)), 
                         (float)(cy - ScaleY * m_Vectors[i].ProtectVectorData.Ch_amp_abs * Math.Sin(a)));
          m_ZPoint.Add(p);
          m_ZPoint.Add(p);
          // Working through the trigonometry, each head stroke is 10 units long and lies 20
          // degrees off the shaft; the (70 + angle) stroke mirrors this one on the other side.
          a = (70 - m_Vectors[i].ProtectVectorData.Angle) * Math.PI / 180;
          m_ZPoint.Add(new PointF((float)(p.X - 10 * Math.Sin(a)),
                                   (float)(p.Y + 10 * Math.Cos(a))));
          m_ZPoint.Add(p);
          a = (70 + m_Vectors[i].ProtectVectorData.Angle) * Math.PI / 180;
          m_ZPoint.Add(new PointF((float)(p.X - 10 * Math.Sin(a)),
                                   (float)(p.Y - 10 * Math.Cos(a))));
          m_Vectors[i].ProtectVectorData.Value = m_Vectors[i].ProtectVectorData.Ch_amp_abs;
        }
        
      }
      else
      {
        // Integer division: with 5 vectors n is 2, giving pairs (0,2) and (1,3), and vector 4 is
        // ignored.
        int n = m_Vectors.Count / 2;
        double da;
        double v = 0;
        for (int j = 0; j < n; j++)
        {
          v = 0;
          // The arrow shows the second vector relative to the first, using their angle difference
          // and their amplitude ratio.
          da = m_Vectors[j + n].ProtectVectorData.Angle - m_Vectors[j].ProtectVectorData.Angle;
          // A near-zero first amplitude leaves the ratio at 0, so the tip sits at the centre and
          // the head strokes are drawn around it.
          if (m_Vectors[j].ProtectVectorData.Ch_amp_abs > 0.0000001)
          {
            v = m_Vectors[j+n].ProtectVectorData.Ch_amp_abs / m_Vectors[j].ProtectVectorData.Ch_amp_abs;
          }
          // Only the first vector of each pair receives Value; Value in the second half is not
          // changed here.
          m_Vectors[j].ProtectVectorData.Value = v;
          m_ZPoint.Add(new PointF((float)cx,(float)cy));
          a = da * Math.PI / 180;
          p = new PointF((float)(cx + ScaleX * v * Math.Cos(a)), 
                         (float)(cy - ScaleY * v * Math.Sin(a)));
          m_ZPoint.Add(p);
          // Same 20-degree head strokes as the single-input case, built from the angle difference;
          // setting a before the duplicate tip is added does not change any point.
          a = (70 - da) * Math.PI / 180;
          m_ZPoint.Add(p);
          m_ZPoint.Add(new PointF((float)(p.X - 10 * Math.Sin(a)),
                                   (float)(p.Y + 10 * Math.Cos(a))));
          a = (70 + da) * Math.PI / 180;
          m_ZPoint.Add(p);
          m_ZPoint.Add(new PointF((float)(p.X - 10 * Math.Sin(a)),
                                   (float)(p.Y - 10 * Math.Cos(a))));
        }
      
      }
    }
  }
}
