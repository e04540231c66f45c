/*
 * Lets a user lengthen, shorten or rotate a scheme line by dragging its top or bottom thumb.
 * Without Ctrl, vertical motion changes Length, with a minimum of 10, and shifts a running
 * position through the line's rotation. With Ctrl, horizontal motion turns the line in whole
 * degrees and carries the fraction between steps. DragStarted seeds the running position, starting
 * length and remainder. DragCompleted checks the result with СheckParametersVisual, restores the
 * starting length, then sets the new length and position inside a view-model command named by the
 * ChangingSizesOfElement resource.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;


namespace Melrevio.MnemoArt.SchemeElementVisuals.Decorators
{
    /// <summary>
    /// Interaction logic for LineVisualDecorator.xaml
    /// </summary>
    public partial class LineVisualDecorator
    {
        /// <summary>
        /// Render transform origin captured at drag start; it weights how far each length step
        /// moves the position.
        /// </summary>
        private Point _transformOrigin;
        private double _newX;
        private double _newY;
        /// <summary>
        /// Length at drag start, restored before the command runs so the command's action starts
        /// from that value.
        /// </summary>
        private int _oldLength;
        /// <summary>
        /// Fraction of a degree not yet applied, because rotation is applied in whole degrees only.
        /// </summary>
        private double _angleRemainder;
        public LineVisual DecoratedVisual { get; set; }

        [Flags]
        enum ThumbType
        {
            Top = 1,
            Bottom = 2
        }

        public LineVisualDecorator()
        {
            InitializeComponent();

            Width = double.NaN;
            Height = double.NaN;
        }

        private void ResizeAndRotate(double dx, double dy, ThumbType thumbType)
        {
            int changeHeightSign = thumbType.HasFlag(ThumbType.Top) ? -1 : 1;

            // Only exactly Ctrl selects rotation; no modifier or any other combination resizes.
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                var d = dy;
                var newLength = DecoratedVisual.Length + changeHeightSign*d;
                // Clamped at 10, with d cut to the step that reaches it: Length 14 and a
                // bottom-thumb dy of -8 give 6, so newLength becomes 10 and d -4.
                if (newLength < 10)
                {
                    newLength = 10;
                    d = changeHeightSign*(newLength - DecoratedVisual.Length);
                }
                DecoratedVisual.Length = newLength;

                // The step lies along the line's local Y axis and is rotated by its current
                // RotateTransform if it has one.
                var point = new Point(0, d);

                var transform = DecoratedVisual.RenderTransform as RotateTransform;
                if (transform != null)
                    point = transform.Transform(point);
                // With origin (0.5, 0.5) and no rotation, a top step with d -6 adds -3 - 3 = -6 to
                // Y, and a bottom step with d 6 adds 0.
                _newX += (1 - _transformOrigin.X)*point.X;
                _newY += (1 - _transformOrigin.Y)*point.Y - changeHeightSign*_transformOrigin.Y*d;
                
                Canvas.SetLeft(DecoratedVisual, _newX);
                Canvas.SetTop(DecoratedVisual, _newY);
            }
            else
            {
                // dx divided by ActualHeight is treated as radians. For example, with dx 5 and
                // height 100 the angle is 0.05 rad: 2 whole degrees are applied and the remaining
                // 0.86 is carried into the next step. The bottom handles turn the opposite way.
                var angle = dx/ActualHeight;

                if (thumbType == ThumbType.Bottom)
                    angle = -angle;

                var totalDegrees = angle / Math.PI * 180 + _angleRemainder;
                var wholeDegrees = (int)totalDegrees;
                _angleRemainder = totalDegrees - wholeDegrees;
                var degrAngle = DecoratedVisual.RotationAngle + wholeDegrees;

                // % keeps the sign of the dividend, so a negative angle stays negative after
                // wrapping.
                var angleToStore = degrAngle%360;

                DecoratedVisual.RotationAngle = angleToStore;
            }
        }

        private void thumb_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            _transformOrigin = DecoratedVisual.RenderTransformOrigin;
            _newX = ((MnemoSchemeElement)DecoratedVisual.SchemeElement).X;
            _newY = ((MnemoSchemeElement)DecoratedVisual.SchemeElement).Y;
            // Truncated to int when stored.
            _oldLength = (int) DecoratedVisual.Length;
            _angleRemainder = 0;
        }

        private void topThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            ResizeAndRotate(e.HorizontalChange, e.VerticalChange, ThumbType.Top);
        }

        private void bottomThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            ResizeAndRotate(e.HorizontalChange, e.VerticalChange, ThumbType.Bottom);
        }

        private void thumb_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            var newPoint = new Point(_newX, _newY);
            Size newSize;

            // The out argument replaces newPoint; the returned Height becomes the line length.
            DecoratedVisual.СheckParametersVisual(out newPoint, out newSize, new Point(_newX, _newY), new Size());
            var length = newSize.Height;

            // The length goes back to its starting value, and the command's action sets the final
            // length and position.
            DecoratedVisual.Length = _oldLength;
            SchemeElementVisualSelector.ViewModel.ExecuteCommand(
                Melrevio.MnemoArt.Properties.Resources.ChangingSizesOfElement).Action(
                delegate
                    {
                        DecoratedVisual.Length = length;
                        DecoratedVisual.SetPosition((int)newPoint.X, (int) newPoint.Y);
                    });
            
            // The canvas position is taken from PosX/PosY, truncated to whole pixels.
            Canvas.SetLeft(DecoratedVisual, (int)DecoratedVisual.PosX);
            Canvas.SetTop(DecoratedVisual, (int)DecoratedVisual.PosY);
        }
    }
}
