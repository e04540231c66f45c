/*
 * Draws a bar chart of protection input values against two horizontal thresholds, a pickup level
 * and a return level derived from it by a coefficient. Initialize turns the protection's first two
 * settings into absolute threshold values and an initial Y range, and CalculateData turns each
 * selected input into a bar height in pixels. On every paint OnPaint widens the Y range via
 * CalcMax, then draws the axis, the hatched band between thresholds with the bars and their
 * values, and finally the threshold labels. DrawLabels stores its label width, which Draw uses as
 * a horizontal offset on the next paint. GetCharacteristic separately builds a fixed rectangular
 * outline from the pickup setting's maximum.
 */
using System;

using System.Linq;
using Arm4.Model;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Units;

namespace Arm4.View
{
    internal class ReactingBodyGraph : ProtectGraphic2
    {
        #region Field
        /// <summary>
        /// Positions in the protection's Settings list: the pickup setting and the return
        /// coefficient.
        /// </summary>
        public static int SrabIndex = 0;
        public static int KReturnIndex = 1;
        private readonly Font _vectValueFont;
        
        #endregion
        #region Field
        private double _U_Max;
        private double _U_Return;
        private double _U_Srab;
        /// <summary>
        /// Pixel width of the pickup label, measured in DrawLabels; Draw shifts the band and bars
        /// right by it so they clear the label.
        /// </summary>
        private float _U_ReturnStringWidth;
        private readonly List<PointF> _circlePoints = new List<PointF>();
        private readonly List<PointF> _points= new List<PointF>();
        private readonly List<PointF> _scaledCirclePoints = new List<PointF>(); 
        #endregion
       
      
        #region Constructor

        public ReactingBodyGraph(Control control, T200 terminal, CzgProtect2 czgprotect)
            : base(control, terminal, czgprotect)
        {
            _vectValueFont = new Font(GraphControl.Font.FontFamily, 12, FontStyle.Bold);
            ProportionNegX = 0.05;
            ProportionNegY = 0.1;
            if (control != null)
            {
                // These handlers are detached again in Dispose.
                control.Resize += OnResize;
                control.Paint += OnPaint;
            }
        }

        /// <summary>
        /// Runs from the base constructor through the CzgProtect setter, before this class's
        /// constructor body.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if (m_czgProtect != null)
            {
                double value = m_czgProtect.Settings[SrabIndex].Value;
                double kValue = m_czgProtect.Settings[KReturnIndex].Value;

                // Absolute-mode settings are used as they are; any other mode is scaled by
                // Nominal, e.g. 0.5 with Nominal 100 gives a pickup of 50, and a coefficient of
                // 0.95 then gives a return level of 47.5.
                if (m_czgProtect.Settings[SrabIndex].UnitMode == UnitMode.Abslt)
                    _U_Srab = value;
                else
                    _U_Srab = value * m_czgProtect.Settings[SrabIndex].Nominal;
                _U_Return = kValue * _U_Srab;

                MaxX = 1;
                MinX = -0.07;

                // In Percent mode the top of the range is the setting maximum scaled by Nominal;
                // otherwise it is the maximum plus one.
                MaxY = m_czgProtect.Settings[SrabIndex].Maximum + 1;
                if (m_czgProtect.Settings[SrabIndex].UnitMode == UnitMode.Percent)
                {
                    _U_Max = m_czgProtect.Settings[SrabIndex].Maximum * m_czgProtect.Settings[SrabIndex].Nominal;
                    MaxY = _U_Max;
                }
                MinY = -0.07;
            }
        }
       
        #endregion

        #region Methods

        public override void Draw(Graphics g)
        {
            if (CzgProtect == null)
                return;

            double u1 = _U_Srab;
            double u2 = _U_Return;

            // min ends up as the higher threshold and minPnt as the lower, so srabPoint marks the
            // upper edge of the band at x 0.1 and returnPoint the lower edge at x 1.1, whichever
            // threshold is larger.
            double min = Math.Min(u1, u2);
            double minPnt = min;
            min = Math.Max(u1, u2);

            PointF srabPoint = CalcRealPoint(new PointF(0.1f, (float) min));
            PointF returnPoint = CalcRealPoint(new PointF(1.1f, (float) minPnt));
            
            g.FillRectangle(
                new HatchBrush(HatchStyle.ForwardDiagonal, Color.Blue, Color.Thistle),
                srabPoint.X+_U_ReturnStringWidth,
                srabPoint.Y,
                returnPoint.X - srabPoint.X,
                returnPoint.Y - srabPoint.Y);

            float xC = 0.3f;
            float dC = 0.5f;

            // One bar gets a fixed slot at 0.3, 0.5 wide; with n bars MaxX is split into n bars
            // and n gaps of 0.1, e.g. three bars with MaxX 1 are each about 0.233 wide, starting
            // at 0.1, 0.433 and 0.767.
            if (_points.Count > 1)
            {
                dC = (float)((MaxX - 0.1f * _points.Count) / _points.Count);
                xC = 0.1f;
            }

            double width = dC*ScaleX;
           
            for (int i = 0; i < _points.Count; i++)
            {
                double x = xC*ScaleX;
                // _points[i].Y is already in pixels, so the bar rises from the axis row cy by that
                // height.
                g.FillRectangle(new HatchBrush(HatchStyle.BackwardDiagonal, Color.Green, Color.Red),
                                (float)(cx + _U_ReturnStringWidth + x), (float)(cy - _points[i].Y), (float)width, _points[i].Y);

                if (m_AnalogueData.Count > i)
                {
                    string vect = string.Format("{0:F7}", m_AnalogueData[i].DataValue);

                    SizeF s = g.MeasureString(vect, _vectValueFont);
                    // The value sits above the bar, kept from going above the control's top edge,
                    // and the input's name goes just below the axis.
                    g.DrawString(vect, _vectValueFont, Brushes.Blue,
                                 (float) (cx + _U_ReturnStringWidth + x + (width - s.Width)/2.0),
                                 Math.Max(cy - _points[i].Y - s.Height, 0));

                    string vect1 = m_AnalogueData[i].DisplayName;

                    s = g.MeasureString(vect1, _vectValueFont);
                    g.DrawString(vect1, _vectValueFont, Brushes.Blue,
                                 (float) (cx + _U_ReturnStringWidth + x + (width - s.Width)/2.0),
                                 (float) (cy + 1));
                  }

                xC += dC + 0.1f;
            }

            // Threshold lines span from 0.1 scale widths left of the origin to 1.1 to the right.
            float minXX = (float) (ScaleX*0.1f);
            float maxXX = minXX + (float) ScaleX;

            g.DrawLine(Pens.Green, -minXX, srabPoint.Y, maxXX, srabPoint.Y);
            g.DrawLine(Pens.Green, -minXX, returnPoint.Y, maxXX, returnPoint.Y);
        }

        #endregion

        #region handlers

        private void OnResize(object sender, EventArgs e)
        {
            ReScale();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Paint errors are logged and swallowed so a bad frame does not escape the paint
            // event.
            try
            {
                if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                {
                    CalcMax();
                    if ((DrawParts & DrawPart.ClearBack) == DrawPart.ClearBack)
                        e.Graphics.Clear(GraphControl.BackColor);

                    if ((DrawParts & DrawPart.Axis) == DrawPart.Axis)
                        DrawAxis(e.Graphics, false);

                    if ((DrawParts & DrawPart.Graph) == DrawPart.Graph)
                    {
                        DrawCharachteristic(e.Graphics);
                        // Draw runs before DrawLabels, so it uses the label width measured on the
                        // previous paint, zero on the first.
                        Draw(e.Graphics);
                    }

                    if ((DrawParts & DrawPart.Labels) == DrawPart.Labels)
                        DrawLabels(e.Graphics);
                }
            }
            catch (Exception exception)
            {
                Arm4.Model.Logging.Error("Error at Module Graph.cs. Method OnPaint().", exception);
            }
        }
        #endregion
        public override void Dispose()
        {
            base.Dispose();
            if(GraphControl!=null)
            {
                GraphControl.Resize -= OnResize;
                GraphControl.Paint -= OnPaint;
            }
            if(_vectValueFont!=null)
            _vectValueFont.Dispose();
           
        }
        private void CalcMax()
        {
            // A tiny floor keeps the range above zero when every input is zero; null entries count
            // as zero.
            double max = 0.000001;

            for (int i = 0; i < m_AnalogueData.Count; i++)
                if (Math.Abs(m_AnalogueData[i]?.DataValue ?? 0) >= max)
                    max = Math.Abs(m_AnalogueData[i].DataValue);

            if(max<0)max=0;

            // Adds 10% headroom over each threshold when the coefficient setting exists, e.g.
            // pickup 50, return 47.5 and largest input 30 give a maximum of 55.
            if (CzgProtect?.Settings.Count > KReturnIndex && 1.1 * _U_Srab > max) max = 1.1 * _U_Srab;
            if (CzgProtect?.Settings.Count > KReturnIndex && 1.1 * _U_Return > max) max = 1.1 * _U_Return;

            // Exact comparison: the range is reassigned only when the computed maximum differs
            // from MaxY.
            if (max == MaxY) return;

            AutoScale = false;

            MaxY = max;
            MinY = -0.1;

            AutoScale = true;
        }

        public override void DrawLabels(Graphics g)
        {
            if (CzgProtect == null)
                return;

            double u1 = _U_Srab;
            double u2 = _U_Return;
            
            PointF srabPoint = CalcRealPoint(new PointF(0.1f, (float)Math.Max(u1, u2)));
            PointF returnPoint = CalcRealPoint(new PointF(1.1f, (float)Math.Min(u1, u2)));

            // Labels read as name(value) with four decimals.
            string name = string.Format("{0}({1:F4})", CzgProtect.Settings[SrabIndex].Name, u1);
            SizeF textRect = g.MeasureString(name, GraphControl.Font);   
           _U_ReturnStringWidth = textRect.Width;
            // Labels start no further left than their own width.
            float x = Math.Max(srabPoint.X, textRect.Width);

            // When pickup is above return, the pickup label goes above its line and the return
            // label below the lower line; otherwise the pickup label goes below the lower line and
            // the return label above its own.
            if (u1 > u2)
            {
                g.DrawString(name, GraphControl.Font, Brushes.Blue, x, (float)(cy - u1 * ScaleY - textRect.Height - 1));
                // With exactly two settings the second is the coefficient, so a generic
                // return-point caption replaces its name; the printed value is the absolute return
                // level.
                name = string.Format("{0}({1:F4})",
                                     CzgProtect.Settings.Count == 2 ? Cfg.Properties.Resources.ReturnPoint : CzgProtect.Settings[KReturnIndex].Name,
                                     u2);
                
                g.DrawString(name, GraphControl.Font, Brushes.Blue, x, returnPoint.Y + 1);
            }
            else
            {
                g.DrawString(name, GraphControl.Font, Brushes.Blue, x, returnPoint.Y + 1);
                name = string.Format("{0}({1:F4})",
                                     CzgProtect.Settings.Count == 2 ? Cfg.Properties.Resources.ReturnPoint : CzgProtect.Settings[KReturnIndex].Name,
                                     u2);
                
               g.DrawString(name, GraphControl.Font, Brushes.Blue, x, (float)(cy - u2 * ScaleY - textRect.Height + 1));
            }
        }

        private static void DrawCharachteristic(Graphics g)
        {
        }

        public override void CalculateData()
        {
            _points.Clear();
            // Bars are limited to the descriptor's input count even if more data arrived; each
            // height is the value times the current ScaleY, at x 0.55.
            int countPoints = m_CurrentProtectDesc.ProtectInputCount;

            for (int i = 0; i < Math.Min(countPoints, m_AnalogueData.Count); i++)
                _points.Add(new PointF(0.55f, (float)(ScaleY * m_AnalogueData[i].DataValue)));
        }

        private void ReCalcPoints()
        {
            _scaledCirclePoints.Clear();

            foreach (var point in _circlePoints)
            {
                // Maps model coordinates to pixels, flipping Y around the origin row cy.
                _scaledCirclePoints.Add(new PointF((float)(cx + ScaleX * point.X), (float)(cy - ScaleY * point.Y)));
            }
        }

        public override void ReScale()
        {
            ReCalcPoints();
            base.ReScale();
        }


        public static List<ProtCharacteristicData> GetCharacteristic(CzgProtect2 czgprotect)
        {
            var result = new List<ProtCharacteristicData>();

            // A null protection yields an empty list.
            if (czgprotect == null)
                return result;

            // One rectangle from x 0.1 to 0.6 and from zero to half a unit above the pickup
            // maximum, e.g. Maximum 2 puts the top at 2.5.
            var pointsPlus = new List<PointF>
                {new PointF(0.1f, 0f),
                    new PointF(0.1f, (float)(czgprotect.Settings[SrabIndex].Maximum + 0.5f)),
                    new PointF(0.6f, (float)(czgprotect.Settings[SrabIndex].Maximum + 0.5f)),
                    new PointF(0.6f, 0f)};

            result.Add(new ProtCharacteristicData(pointsPlus.ToArray(), LineType.PolyGon));

            return result;
        }
    }
}
