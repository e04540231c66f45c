/*
 * Gives resizeable scheme element visuals corner-thumb resizing, plus a generic subclass that
 * exposes the decorated visual with its concrete type. DragStarted captures rotation, transform
 * origin, the scheme element's position and size, and whether resizing is allowed. Each DragDelta
 * adjusts width, height and a running position; DragCompleted checks the result and passes it,
 * with the starting size, to ApplyChanges. Sides never go below 5, Shift forces a square, and on
 * dialog visuals a side larger than the indication block's scheme size stops moving the position.
 * User elements that are not dialogs are not resized.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;


namespace Melrevio.MnemoArt.SchemeElementVisuals.Decorators
{
    /// <summary>
    /// Interaction logic for ResizeableVisualDecoratorBase.xaml
    /// </summary>
    public partial class ResizeableVisualDecoratorBase
    {
        private Point _transformOrigin;
        private double _newX;
        private double _newY;
        /// <summary>
        /// Scheme element size at drag start, passed to ApplyChanges along with the new values.
        /// </summary>
        private int oldWidth;
        private int oldHeight;
        private Transform _transform;
        private SchemeElementVisual _schemeElementVisual;
        /// <summary>
        /// Stored as SchemeElementVisual and cast back on read, so a value must be both a
        /// SchemeElementVisual and an IResizeableElementVisual.
        /// </summary>
        protected IResizeableElementVisual DecoratedVisual { get { return (IResizeableElementVisual) _schemeElementVisual; } set { _schemeElementVisual = (SchemeElementVisual) value; } }
        /// <summary>
        /// True unless the visual is a UserElementVisual that is not a DialogVisual; the delta
        /// handlers resize only when it is true.
        /// </summary>
        private bool isNotUserElement;
        /// <summary>
        /// Dialog visuals skip СheckParametersVisual on completion.
        /// </summary>
        private bool isDialogVisual;

        protected ResizeableVisualDecoratorBase()
        {
            InitializeComponent();

            Width = double.NaN;
            Height = double.NaN;
        }

        [Flags]
        enum ThumbType
        {
            Left = 1,
            Right = 2,
            Top = 4,
            Bottom = 8,
            LeftTop = Left | Top,
            RightTop = Right | Top,
            LeftBottom = Left | Bottom,
            RightBottom = Right | Bottom
        }

        private void ResizeVisualByThumb(double horizontalChange, double verticalChange, ThumbType thumbType)
        {
            int changeWidthSign = thumbType.HasFlag(ThumbType.Left) ? -1 : 1;
            int changeHeightSign = thumbType.HasFlag(ThumbType.Top) ? -1 : 1;

            // Truncated to int before the sign flip, so a positive value means growth: a left
            // thumb moved -7.6 gives h 7.
            var h = (int)horizontalChange * changeWidthSign;
            var newWidth = DecoratedVisual.ElementWidth + h;
            // Clamped at 5, with h cut to match: ElementWidth 8 and h -6 give width 5 and h -3.
            if (newWidth < 5)
            {
                newWidth = 5;
                h = (int) (newWidth - DecoratedVisual.ElementWidth);
            } 
            var v = (int)verticalChange * changeHeightSign;
            var newHeight = DecoratedVisual.ElementHeight + v;
            if (newHeight < 5)
            {
                newHeight = 5;
                v = (int) (newHeight - DecoratedVisual.ElementHeight);
            }
                
            // Shift forces a square using the smaller side. h and v are updated to match.
            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                newHeight = newWidth = Math.Min(newWidth, newHeight);
                h = (int) (newWidth - DecoratedVisual.ElementWidth);
                v = (int) (newHeight - DecoratedVisual.ElementHeight);
            }

            bool widthIsCorrect = true;
            bool heightIsCorrect = true;

            // For a dialog, the new size is compared with the scheme size of the indication block
            // reached through the element's owners. The size is still applied; only the position
            // stops moving on a side that is too large.
            if (DecoratedVisual is DialogVisual)
            {
                var czgConfig = ((DialogVisual)DecoratedVisual).SchemeElement.Owner.Owner;
                widthIsCorrect = czgConfig.BlockList.IndicationBlock.LzgBlock.SchemeWidth >= newWidth;
                heightIsCorrect = czgConfig.BlockList.IndicationBlock.LzgBlock.SchemeHeight >= newHeight;
            }

            // Multiplying by the signs again restores the on-screen direction of the step before
            // it is rotated.
            var point = _transform.Transform(new Point(h * changeWidthSign, v * changeHeightSign));
            // With origin (0.5, 0.5) and no rotation, a left-top step of -4 gives h 4 and X change
            // -2 - 2 = -4, so the right edge stays put. A right step of +4 adds 2 - 2 = 0.
            _newX += widthIsCorrect ? (1 - _transformOrigin.X) * Math.Round(point.X) - _transformOrigin.X * h : 0;
            _newY += heightIsCorrect ? (1 - _transformOrigin.Y) * Math.Round(point.Y) - _transformOrigin.Y * v : 0;

            DecoratedVisual.ElementWidth = newWidth;
            DecoratedVisual.ElementHeight = newHeight;

            // The canvas follows the running position throughout the drag.
            Canvas.SetLeft(_schemeElementVisual, _newX);
            Canvas.SetTop(_schemeElementVisual, _newY);
        }

        private void thumb_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            var renderTransform = _schemeElementVisual.RenderTransform as RotateTransform;
            _transform = renderTransform != null ?
                new RotateTransform(renderTransform.Angle) :
                new RotateTransform(0);

            _transformOrigin = _schemeElementVisual.RenderTransformOrigin;
            _newX = _schemeElementVisual.SchemeElement.X;
            _newY = _schemeElementVisual.SchemeElement.Y;

            oldWidth = _schemeElementVisual.SchemeElement.Width;
            oldHeight = _schemeElementVisual.SchemeElement.Height;

            isNotUserElement = !(DecoratedVisual is UserElementVisual) || 
                                DecoratedVisual is DialogVisual;
            
            isDialogVisual = DecoratedVisual is DialogVisual;
        }

        private void leftTopThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if(isNotUserElement)
                ResizeVisualByThumb(e.HorizontalChange, e.VerticalChange, ThumbType.LeftTop);
        }

        private void leftBottomThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (isNotUserElement)
                ResizeVisualByThumb(e.HorizontalChange, e.VerticalChange, ThumbType.LeftBottom);
        }

        private void rightBottomThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (isNotUserElement)
                ResizeVisualByThumb(e.HorizontalChange, e.VerticalChange, ThumbType.RightBottom);
        }

        private void rightTopThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (isNotUserElement)
                ResizeVisualByThumb(e.HorizontalChange, e.VerticalChange, ThumbType.RightTop);
        }

        private void thumb_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {            
            var newPoint = new Point(_newX, _newY);
            // For non-dialogs, СheckParametersVisual supplies the position and the width and
            // height written back before ApplyChanges.
            if(!isDialogVisual)
            {
                Size newSize;
                _schemeElementVisual.СheckParametersVisual(out newPoint, out newSize, new Point(_newX, _newY), new Size());
                DecoratedVisual.ElementWidth = (float) newSize.Width;
                DecoratedVisual.ElementHeight = (float) newSize.Height;
            }
            // Receives the final position and the size from drag start; a dialog gets the
            // unchecked running position.
            DecoratedVisual.ApplyChanges((int)newPoint.X, (int)newPoint.Y, oldWidth, oldHeight);

            Canvas.SetLeft(_schemeElementVisual, newPoint.X);
            Canvas.SetTop(_schemeElementVisual, newPoint.Y);
        }
    }

    /// <summary>
    /// Adds no behaviour; it hides the base property with a TVisual-typed one so callers need no
    /// cast.
    /// </summary>
    public class ResizeableVisualDecorator<TVisual> : ResizeableVisualDecoratorBase where TVisual : SchemeElementVisual, IResizeableElementVisual
    {
        public new TVisual DecoratedVisual
        {
            get { return (TVisual)base.DecoratedVisual; }
            set { base.DecoratedVisual = value; }
        }
    }
}
