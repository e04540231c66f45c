/*
 * Stores an elliptical arc as a bounding box plus start and sweep angles, hands itself to an
 * IFigurePainter for drawing, and builds scaled copies.
 */
using System;
using System.Drawing;


namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures
{
  [Serializable]
  public class Arc : Figure
  {
    public double Left { get; private set; }
    public double Top { get; private set; }
    public double Width { get; private set; }
    public double Height { get; private set; }
    public double StartAngle { get; private set; }
    public double SweepAngle { get; private set; }

    public override System.Drawing.Rectangle Bounds
    {
      // Each double is cast to int, which truncates toward zero, so a Left of 2.9 gives X 2.
      get { return new System.Drawing.Rectangle((int) Left, (int) Top, (int) Width, (int )Height); }
    }


    public Arc(double left, double top, double width, double height, double startAngle, double sweepAngle)
    {
      Left = left;
      Top = top;
      Width = width;
      Height = height;
      StartAngle = startAngle;
      SweepAngle = sweepAngle;
    }


    public override void Paint(IFigurePainter painter)
    {
      painter.Paint(this);
    }


    /// <summary>
    /// Only the box is scaled and the angles pass through unchanged, so a factor of (2, 1) doubles
    /// Left and Width while the arc keeps its span.
    /// </summary>
    public override Figure GetResized(PointF resizeFactor)
    {
      return new Arc(
        Left*resizeFactor.X,
        Top*resizeFactor.Y,
        Width*resizeFactor.X,
        Height*resizeFactor.Y,
        StartAngle,
        SweepAngle
        );
    }
  }
}
