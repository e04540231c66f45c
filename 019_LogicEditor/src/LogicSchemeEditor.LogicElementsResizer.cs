/*
 * Resizes a top-level element by dragging one of its corners, then commits or discards the result
 * on mouse up. During the drag, each move redraws the XOR outline to erase the previous one when
 * the emulated size differs from the scaled size. It then shifts and resizes the element so the
 * opposite corner stays fixed, and draws a new outline. On mouse up, the emulated location and
 * size are compared with the real ones. The element is put back to its real geometry, and then
 * either a resize command gets the differences or the view is simply redrawn, depending on
 * flex-container rules.
 */
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Melrevio.CZGLib;

namespace LogicEditor
{


    public partial class LogicSchemeEditor
    {

        private static class LogicElementsResizer
        {
            public static bool NotifyLogicSchemeMouseMove(LogicSchemeEditor elementEditor, int dx, int dy)
            {
                // Nested elements and an empty selection return false, which leaves the move
                // unhandled.
                if (elementEditor.CurrentElement == null || elementEditor.CurrentElement.Parent != null)
                    return false;
                MousePos mPos = elementEditor._mousePosCursor;
                switch (mPos)
                {
                    case MousePos.LeftBottom:
                    case MousePos.RightBottom:
                    case MousePos.LeftTop:
                    case MousePos.RightTop:
                        // устанавливаем новый размер текущего элемента:
                        Size newSize = new Size((int)Math.Round((double)elementEditor.CurrentElement.Width * elementEditor.CurrentElement.ScaleX),
                            (int)Math.Round((double)elementEditor.CurrentElement.Height * elementEditor.CurrentElement.ScaleY));
                        if (elementEditor.CurrentElement.EmulationSize != newSize)
                            elementEditor.CurrentElement.DrawXorShape((double)elementEditor.SchemeScaleFactor);
                        Point tl = new Point(0, 0);
                        Size sz = new Size(0, 0);
                        // The opposite corner stays put. For LeftTop with dx = 5 and dy = -3, the
                        // element shifts by (5, -3) and its size changes by (-5, 3). So the right
                        // and bottom edges do not move.
                        switch (mPos)
                        {
                            case MousePos.LeftBottom:
                                tl.X = dx; tl.Y = 0; sz.Width = -dx; sz.Height = dy; break;
                            case MousePos.RightBottom:
                                tl.X = 0; tl.Y = 0; sz.Width = dx; sz.Height = dy; break;
                            case MousePos.LeftTop:
                                tl.X = dx; tl.Y = dy; sz.Width = -dx; sz.Height = -dy; break;
                            case MousePos.RightTop:
                                tl.X = 0; tl.Y = dy; sz.Width = dx; sz.Height = -dy; break;
                        }
                        elementEditor.CurrentElement.Translate(tl.X, tl.Y);
                        elementEditor.CurrentElement.Resize(sz);
                        elementEditor.CurrentElement.DrawXorShape((double)elementEditor.SchemeScaleFactor);
                        return true;
                    default:
                        return false;
                }
            }


            public static bool NotifyLogicSchemeMouseUp(LogicSchemeEditor elementEditor)
            {
                // A default cursor means no corner drag is under way, so there is nothing to
                // commit.
                if (elementEditor.Cursor == Cursors.Default)
                    return false;
                var curElem = elementEditor.CurrentElement;
                if (curElem == null)
                    return false;

                Size newSize = new Size((int)Math.Round((double)elementEditor.CurrentElement.Width * elementEditor.CurrentElement.ScaleX),
                            (int)Math.Round((double)elementEditor.CurrentElement.Height * elementEditor.CurrentElement.ScaleY));
                if (elementEditor.CurrentElement.EmulationSize != newSize)
                    elementEditor.CurrentElement.DrawXorShape((double)elementEditor.SchemeScaleFactor);
                // `shift`, `dW` and `dH` measure how far the emulation has moved and grown
                // compared with the real location and the scaled size.
                Point shift = Point.Subtract(curElem.EmulationLocation, new Size(curElem.Location));
                int eW = (int)Math.Round(curElem.Width * curElem.ScaleX, Features.FormatDoubleDigit);
                int eH = (int)(curElem.Height * curElem.ScaleY);
                int dW = curElem.EmulationSize.Width - eW;
                int dH = curElem.EmulationSize.Height - eH;
                // With zero shift and differences under 2 pixels in both dimensions, the drag
                // counts as no change.
                if (shift.X == 0 && shift.Y == 0 && Math.Abs(dW) < 2 && Math.Abs(dH) < 2)
                    return false;
                // The resize is committed for non-line elements in four cases. There is no flex
                // container. Or the element is not flex and does not touch the container bounds.
                // Or it is the container, and every other non-line element ends up fully inside it
                // if flex or fully outside if not. Or it lies wholly inside the container bounds.
                if (!(curElem is ComplexLine) &&
                    (elementEditor.FlexContainer == null ||
                     !(curElem.IsFlex || elementEditor.FlexContainer.ContainerBounds.IntersectsWith(curElem.BoundsEmulation)) ||
                     (curElem == elementEditor.FlexContainer &&
                      elementEditor.Elements.Where(x => !(x is ComplexLine) && x != curElem)
                          .All(el => (
                          (el.IsFlex && elementEditor.FlexContainer.BoundsEmulation.Contains(el.Bounds)) ||
                          (!el.IsFlex && !elementEditor.FlexContainer.BoundsEmulation.IntersectsWith(el.Bounds))
                          ))) ||
                     (curElem != elementEditor.FlexContainer &&
                      elementEditor.FlexContainer.ContainerBounds.Contains(curElem.BoundsEmulation)))
                ) {
                    // The real geometry is restored first, so the command starts from the state
                    // before the drag and receives the deltas.
                    curElem.Move(-shift.X, -shift.Y);
                    curElem.Resize(-dW, -dH);
                    elementEditor.ResizeCurrentElementCommand_Execute(dW, dH, shift.X, shift.Y);
                } else {
                    // Otherwise the drag is discarded: the element goes back to its real geometry
                    // and the view is redrawn.
                    curElem.Move(-shift.X, -shift.Y);
                    curElem.Resize(-dW, -dH);
                    elementEditor.UpdateSchemeView();
                }
                return true;
            }
        }

    }
}
