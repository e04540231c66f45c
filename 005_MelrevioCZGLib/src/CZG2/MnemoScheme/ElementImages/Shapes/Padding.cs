/*
 * Holds four integer edge insets and derives scaled copies; the shorter constructors repeat one
 * value for paired or all edges.
 */
using System;
using System.Drawing;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes
{
  [Serializable]
  public struct Padding
  {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;

    public Padding(int left, int top, int right, int bottom)
    {
      Left = left;
      Top = top;
      Right = right;
      Bottom = bottom;
    }

    public Padding(int leftRight, int topBottom)
      : this(leftRight, topBottom, leftRight, topBottom)
    {
    }

    public Padding(int margin) : this(margin, margin, margin, margin)
    {
    }

    public Padding GetResized(float x, float y)
    {
      // Scaled values are cast to int, truncating toward zero: a Left of 5 with x 1.5 becomes 7,
      // not 8.
      return new Padding((int) (Left*x), (int) (Top*y), (int) (Right*x), (int) (Bottom*y));
    }

    public Padding GetResized(PointF resizeFactor)
    {
      return GetResized(resizeFactor.X, resizeFactor.Y);
    }
  }
}
