/*
 * Draws a polar vector diagram on a WinForms control: each visible locus is a line from the centre
 * whose length is its ZValue and whose direction is its Angle. Protect loci also get their
 * characteristic outline, and dashed reference rings and angle labels are drawn around the centre.
 * The control's Resize event drives ReScale, which fits the scale to the data range and reprojects
 * characteristic points into screen coordinates. The Paint event drives CalcMax, then the axes,
 * the labels and the loci, in that order. Locus data, centre, size and scales are shared fields
 * that these steps read and write in turn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Melrevio.ARM.ARMGraph
{



    /// <summary>
    /// Класс для потоков/мест
    /// </summary>
    public class LocusGraph : Graph
    {

        #region Supporting fields

        /// <summary>
        /// Bounds for IncScale and DecScale. Each bound is checked before the base step is taken,
        /// so one step can carry a scale just past it.
        /// </summary>
        public const double maxScaleX = 100000.0;
        public const double maxScaleY = 100000.0;
        public const double minScaleX = 0.001;
        public const double minScaleY = 0.001;

        #endregion Supporting fields

        #region Supporting properties
        /// <summary>
        /// Масштабирование по обеим осям (сначала по высоте)
        /// </summary>
        public Double ScaleXY
        {
            // ScaleX stands for both axes here, since the setter keeps ScaleX and ScaleY equal.
            get
            {
                return this.ScaleX;
            }
            set
            {
                // An unchanged value returns without rescaling. With AutoScale on, ReScale
                // recomputes both scales from the data range and may replace the value just set.
                if (this.ScaleX != value)
                {
                    this.ScaleX = value;
                    this.ScaleY = value;
                    ReScale();
                }
            }
        }
        #endregion Supporting properties

        #region Fields
        //кисть для границ
        readonly Pen DashPen = new Pen(Color.Gray);
        //радиусы для круговых координат
        readonly int[] radiuses = { 200, 100, 50, 20, 10, 1 };
        #endregion Fields

        #region Public Fields
        //Идентификатор
        public int ID = -1;
        //Потоки/места
        public List<LocusData> Locuses = new List<LocusData>();
        //Отображать
        public bool Visible = true;
        #endregion Public Fields

        #region Constructor
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        /// <param name="c">Поверхность для рисования</param>
        public LocusGraph(Control c)
            : base(c)
        {
            // With a custom dash pattern, the pattern gives 4 units of dash followed by 10 units
            // of gap, in pen-width units.
            DashPen.DashStyle = DashStyle.Custom;
            DashPen.DashPattern = new float[] { 4, 10 };
            AxisAngle = 0f;
            if (c != null)
            {
                // Starts the centre at the middle of the control. ReCalcCharacteristic later moves
                // it according to ProportionNegX and ProportionNegY.
                cx = c.Width / 2;
                cy = c.Height / 2;
                // With no control, no events are attached and the graph never paints or rescales
                // by itself.
                c.Resize += OnResize;
                c.Paint += OnPaint;
            }
        }
        #endregion Constructor

        #region Methods
        #region public

        /// <summary>
        /// Метод добавляет поток
        /// </summary>
        /// <param name="locus"></param>
        public void AddLocus(LocusData locus)
        {
            // Contains compares with Equals, so adding the same locus twice keeps a single entry.
            if (!Locuses.Contains(locus))
            {
                Locuses.Add(locus);
            }
        }
        #endregion public

        #region private

        /// <summary>
        /// Метод вызывает процедуры перемасштабирования и перерисовки при изменении размеров окна
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResize(Object sender, EventArgs e)
        {
            ReScale();
        }

        /// <summary>
        /// Метод рассчитывает оптимальный масштаб для поверхности рисования LocusGraph.
        /// </summary>
        private void CalcMax()
        {
            // AutoScale is switched off while the four limits are written and is restored to its
            // earlier value afterwards.
            bool autoscale = AutoScale; //   запоминаем режим AutoScale
            //устанавливаем, режим AutoScale в false
            AutoScale = false;

            // The tiny starting value keeps the range from being zero. With no visible locus, the
            // limits become ±0.000001.
            Double max = 0.000001;
            for (int i = 0; i < Locuses.Count; i++)
            {
                if (!Locuses[i].Visible) continue;

                // Both the vector length (by absolute value) and the characteristic extent MaxChar
                // push the limit. For example, ZValue −3 and MaxChar 5 give max 5.
                if (Math.Abs(Locuses[i].ZValue) >= max) max = Math.Abs(Locuses[i].ZValue);
                if (Locuses[i].MaxChar > max) max = Locuses[i].MaxChar;
            }
            //выбираем масштаб, чтобы поместилась вся информация
            if (max != MaxX) MaxX = max;
            // The limits are made symmetric on both axes, so with max 5 the range becomes −5..5 in
            // X and Y.
            if (max != MaxY) MaxY = max;

            if (-max != MinX) MinX = -max;
            if (-max != MinY) MinY = -max;

            //возвращаем режим AutoScale из запомянного значения
            AutoScale = autoscale;
        }
        #endregion private
        #region inherited
        /// <summary>
        /// Метод рисует оси координат и их обозначения
        /// </summary>
        /// <param name="g">Графический контекст рисования</param>
        public override void DrawAxis(Graphics g)
        {            
            //Рисуем оси с правильным центром в ячейке поверхности 0,0
            g.DrawLine(Pens.Black, 0, cy, w, cy);
            // These two short strokes form the arrowhead at the right end of the horizontal axis.
            // The two at the top form the arrowhead of the vertical axis.
            g.DrawLine(Pens.Black, w - 5, cy - 2, w, cy);
            g.DrawLine(Pens.Black, w - 5, cy + 2, w, cy);
            g.DrawLine(Pens.Black, cx, 0, cx, h);
            g.DrawLine(Pens.Black, cx - 2, 5, cx, 0);
            g.DrawLine(Pens.Black, cx + 2, 5, cx, 0);

            Single r1;  // радиус быстро рассчитвает под отображение
            Single r2 = 0;
            //Пунктирные круги (сначала рассчитываем),основные оси, включая угол
            for (int i = 0; i < radiuses.Length; i++)
            {
                int d = radiuses[i];
                // A ring is drawn when it is below MaxX, or when the next smaller ring is. This
                // means the first ring above MaxX is drawn too. For example, with MaxX 30, the
                // rings 50, 20, 10 and 1 are drawn, while 200 and 100 are skipped. The last ring,
                // 1, has no successor and is drawn only when it is below MaxX.
                if (d < MaxX || (i < radiuses.Length - 1 && radiuses[i + 1] < MaxX))
                {
                    // The ring is an ellipse with separate X and Y radii. It is a circle only
                    // while ScaleX equals ScaleY.
                    r1 = (Single)(ScaleY * d);
                    r2 = (Single)(ScaleX * d);
                    g.DrawEllipse(DashPen, (Single)Math.Round(cx - r2), (Single)Math.Round(cy - r1), (Single)Math.Round(r2 + r2), (Single)Math.Round(r1 + r1));
                }
            }
            // An extra ring at MaxX divided by maxMultiplyRatio. It is drawn only if one of its
            // radii is smaller than the larger dimension of the client area.
            r1 = (Single)(ScaleY * MaxX / maxMultiplyRatio);
            r2 = (Single)(ScaleX * MaxX / maxMultiplyRatio);

            int m = Math.Max(GraphControl.ClientSize.Height, GraphControl.ClientSize.Width);
            if (r1 < m || r2 < m)
                g.DrawEllipse(DashPen, (Single)Math.Round(cx - r2), (Single)Math.Round(cy - r1), (Single)Math.Round(r2 + r2), (Single)Math.Round(r1 + r1));
        }

        /// <summary>
        /// Метод рисует подписи осей
        /// </summary>
        /// <param name="g">Графический контекст рисования</param>
        public override void DrawLabels(Graphics g)
        {
            // угол рассчитываем 
            Int32 d = (Int32)((90 - AxisAngle) % 360);
            // C# % keeps the sign of the dividend, so negative results are shifted into 0..359.
            // For example, with AxisAngle 120, the top label is (90−120)%360 = −30, which becomes
            // 330.
            if (d < 0) d = 360 + d;
            String str = d.ToString();
            SizeF size = g.MeasureString(str, GraphControl.Font);

            g.DrawString(str, GraphControl.Font, Brushes.Black, (float)(cx - size.Width - 5), 5);
            // The small 3×3 ellipse beside each number acts as a degree mark.
            g.DrawEllipse(Pens.Black, (float)(cx - size.Width + 1), 2, 3, 3);


            // The left, bottom and right labels repeat the same calculation with base angles 180,
            // 270 and 360 (shown as 0).
            d = (Int32)((180 - AxisAngle) % 360);
            if (d < 0) d = 360 + d;
            str = d.ToString();
            size = g.MeasureString(str, GraphControl.Font);

            g.DrawString(str, GraphControl.Font, Brushes.Black, 1, (float)(cy + 5));
            g.DrawEllipse(Pens.Black, 1 + size.Width, (float)(cy + 2), 3, 3);


            d = (Int32)((270 - AxisAngle) % 360);
            if (d < 0)
                d = 360 + d;
            str = d.ToString();
            size = g.MeasureString(str, GraphControl.Font);

            g.DrawString(str, GraphControl.Font, Brushes.Black,(float)(cx - size.Width - 5), h - 1 - size.Height);
            g.DrawEllipse(Pens.Black, cx - 5, h - size.Height - 4, 3, 3);

            d = (Int32)((360 - AxisAngle) % 360);
            if (d < 0)
                d = 360 + d;
            str = d.ToString();
            size = g.MeasureString(str, GraphControl.Font);

            g.DrawString(str, GraphControl.Font, Brushes.Black, w - size.Width - 5, (float)(cy + 5));
            g.DrawEllipse(Pens.Black, w - 5, (float)(cy + 2), 3, 3);

            Single y, yR;
            for (int i = 0; i < radiuses.Length; i++)
            {
                d = radiuses[i];
                // Uses the same rule as DrawAxis, so each drawn ring gets its value written just
                // above it on the vertical axis.
                if (d < MaxX || (i < radiuses.Length - 1 && radiuses[i + 1] < MaxX))
                {
                    str = d.ToString();
                    size = g.MeasureString(str, GraphControl.Font);
                    y = (Single)(cy - (ScaleY * d) - size.Height - 1);

                    g.DrawString(str, GraphControl.Font, Brushes.Black, (float)(cx + 2), y);
                }
            }

            // The data limit is printed with four decimals. Its position is clamped to the top
            // edge when it would fall above the control.
            str = MaxX.ToString("F4");
            size = g.MeasureString(str, GraphControl.Font);
            yR = (Single)(cy - (ScaleY * MaxX) - size.Height - 1);
            if (yR < 0F)
                yR = 0F;
            g.DrawString(str, GraphControl.Font, Brushes.Black, (float)(cx + 2), yR);

        }

        /// <summary>
        /// Метод рисует графики
        /// </summary>
        /// <param name="g">Graphic context</param>
        public override void Draw(Graphics g)
        {
            String str = String.Empty;
            SizeF size;
            Pen pen = Pens.Black;
            for (int i = 0; i < Locuses.Count; i++)
            {
                if (!Locuses[i].Visible) continue;
                // Characteristic outlines are drawn from DrawCharacteristic. Those screen points
                // are filled in only by ReCalcCharacteristic, so they reflect the last rescale.
                if (Locuses[i].Type == LocusType.Protect && Locuses[i].Characteristic != null)
                {
                    for (int j = 0; j < Locuses[i].Characteristic.Count; j++)
                    {
                        switch (Locuses[i].Characteristic[j].Type)
                        {
                            case LineType.PolyGon:
                                g.DrawPolygon(Locuses[i].Pen, Locuses[i].DrawCharacteristic[j].Points);
                                break;
                            case LineType.PolyLine:
                                g.DrawLines(Locuses[i].Pen, Locuses[i].DrawCharacteristic[j].Points);
                                break;
                        }
                    }
                }
                pen = Locuses[i].Pen;

                // Angle is used directly by Math.Cos and Math.Sin, so it is in radians. Screen Y
                // grows downward, hence the minus sign.
                double x = cx + ScaleX * Locuses[i].ZValue * Math.Cos(Locuses[i].Angle);
                double y = cy - ScaleY * Locuses[i].ZValue * Math.Sin(Locuses[i].Angle);
                g.DrawLine(pen, (Single)cx, (Single)cy, (Single)x, (Single)y);

                // The end marker is drawn only when the vector's on-screen length exceeds a
                // twelfth of the width. For example, at w 600 this is 50 pixels.
                if (ScaleX * Locuses[i].ZValue > w / 12.0)
                {
                    VectEndType drawendtype = Locuses[i].EndType;
                    switch (drawendtype)
                    {
                        case VectEndType.Arrow:
                            {
                                // The two barbs sit a fixed small angle to each side of the vector
                                // direction. Their length is MaxX/10 in data units, scaled per
                                // axis.
                                double angle1 = -0.17453292519943295 - Locuses[i].Angle - AxisAngle / 180 * Math.PI;
                                double angle2 = 0.17453292519943295 - Locuses[i].Angle - AxisAngle / 180 * Math.PI;
                                PointF[] flipper = new PointF[3];
                                flipper[0] = new PointF((Single)(x - MaxX * 2 * ScaleX / 20 * Math.Cos(angle1)), (Single)(y - MaxX * 2 * ScaleY / 20 * Math.Sin(angle1)));
                                flipper[1] = new PointF((Single)(x - MaxX * 2 * ScaleX / 20 * Math.Cos(angle2)), (Single)(y - MaxX * 2 * ScaleY / 20 * Math.Sin(angle2)));
                                flipper[2] = new PointF((Single)x, (Single)y);
                                g.FillPolygon(Locuses[i].Brush, flipper);
                            }
                            break;

                        case VectEndType.Point:
                            g.FillEllipse(Locuses[i].Brush, (Single)x - 1, (Single)y - 1, 3, 3);
                            break;
                    }
                }

                // Labels are skipped for short vectors with ZValue up to 0.5.
                if (Locuses[i].ZValue <= 0.5 || Locuses[i].Visible == false) continue;
                // The protection's name is used when the locus has one; otherwise the locus's own
                // ZLabel is used.
                if (Locuses[i].czgProtect != null)
                    str = Locuses[i].czgProtect.Name;
                else
                    str = Locuses[i].ZLabel;
                size = g.MeasureString(str, GraphControl.Font);
                // The label is placed just beyond the vector tip, offset outward by three quarters
                // of the text height along the vector direction.
                PointF location = new PointF((float) (w/2.0 + (ScaleX * Locuses[i].ZValue + size.Height*0.75)*
                                                      Math.Cos(
                                                          (Locuses[i].Angle + AxisAngle/180*Math.PI))),
                                             (float) (h/2.0 - (ScaleY*Locuses[i].ZValue + size.Height*0.75)*
                                                      Math.Sin(
                                                          (Locuses[i].Angle + AxisAngle/180*Math.PI))));

                var rect = new RectangleF((float) (location.X - size.Width*0.5), (float) (location.Y - size.Height*0.5),
                                          location.X + size.Width + 4, (float) (location.Y + size.Height*1.5));

                g.DrawString(str, GraphControl.Font, Locuses[i].Brush, rect);
            }
        }

        /// <summary>
        /// Метод вызывает процедуры перемасштабирования и перерисовки при запросе на перерисовку
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPaint(Object sender, PaintEventArgs e)
        {
            // The limits are recomputed on every paint, but the scales are only refit by ReScale,
            // that is on resize or an explicit call.
            CalcMax();
            e.Graphics.Clear(GraphControl.BackColor);            
            DrawAxis(e.Graphics);
            DrawLabels(e.Graphics);
            Draw(e.Graphics);
        }

        /// <summary>
        /// Метод перемасштабирования
        /// </summary>
        public override void ReScale()
        {
            w = GraphControl.Width;
            h = GraphControl.Height;
            if (AutoScale)
            {
                // The guards skip refitting when the range is zero or below 0.0001, and the
                // previous scale is kept.
                if (MaxX - MinX != 0 && Math.Abs(MaxX - MinX) > 0.0001)
                {
                    ScaleX = w / (MaxX - MinX);
                }
                if (MaxY - MinY != 0 && Math.Abs(MaxY - MinY) > 0.0001)
                {
                    ScaleY = h / (MaxY - MinY);
                }
                // Both axes take the smaller scale, so the whole range fits and circles stay
                // round. For example, w 400, h 300 and range 10 give 40 and 30, and both become
                // 30.
                if (ScaleX < ScaleY)
                {
                    ScaleY = ScaleX;
                }
                else
                {
                    ScaleX = ScaleY;
                }
            }
            ReCalcCharacteristic();
        }

        private void ReCalcCharacteristic()
        {
            w = GraphControl.Width;
            h = GraphControl.Height;
            // Y is measured from the bottom, hence 1 − ProportionNegY. For example, w 400 with
            // ProportionNegX 0.5 gives cx 200.
            cx = (Int32)(w * ProportionNegX);
            cy = (Int32)(h * (1.0 - ProportionNegY));
            
            for (int i = 0; i < Locuses.Count; i++)
            {
                if (Locuses[i].Characteristic != null)
                {
                    for (int j = 0; j < Locuses[i].Characteristic.Count; j++)
                    {
                        // DrawCharacteristic must mirror Characteristic: the same number of lines
                        // and the same point counts. For example, a point X 2 at ScaleX 30 with cx
                        // 200 maps to 260.
                        for (int l = 0; l < Locuses[i].Characteristic[j].Points.Length; l++)
                        {
                            Locuses[i].DrawCharacteristic[j].Points[l].X =
                                (Single)(cx + ScaleX * Locuses[i].Characteristic[j].Points[l].X);
                            Locuses[i].DrawCharacteristic[j].Points[l].Y =
                                (Single)(cy - ScaleY * Locuses[i].Characteristic[j].Points[l].Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Метод увеличения масштаба
        /// </summary>
        public override void IncScale()
        {
            if (ScaleX > maxScaleX || ScaleY > maxScaleY)
            {
                return;
            }
            base.IncScale();
            // Characteristic points are reprojected after each zoom step, so outlines follow the
            // new scale.
            ReCalcCharacteristic();
        }

        /// <summary>
        /// Метод уменьшения масштаба
        /// </summary>
        public override void DecScale()
        {
            if (ScaleX < minScaleX || ScaleY < minScaleY)
            {
                return;
            }
            base.DecScale();
            ReCalcCharacteristic();
        }
        #endregion inherited
        #endregion Methods
    }
}
