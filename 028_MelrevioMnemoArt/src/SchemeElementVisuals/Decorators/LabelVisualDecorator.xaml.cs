/*
 * Lets a user edit a scheme label in place and resize it with corner thumbs. A double-click
 * creates one TextBox inside a CanvasAdorner over the label's parent the first time and reuses it
 * afterwards; the handler hides the label and shows the editor. Enter, Escape or loss of focus
 * hides the editor and shows the label again. A thumb drag runs DragStarted, then DragDelta steps,
 * then DragCompleted. The start stores the rotation, transform origin and scheme position in
 * fields; each step updates them, and completion passes the accumulated position to ApplyChanges.
 * Vertical drag motion changes the font size rather than a box height.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;


namespace Melrevio.MnemoArt.SchemeElementVisuals.Decorators
{
    /// <summary>
    /// Interaction logic for LabelVisualDecorator.xaml
    /// </summary>
    public partial class LabelVisualDecorator
    {
        /// <summary>
        /// Bounds for FSize during a thumb drag; a step that would leave this range is dropped
        /// whole rather than clamped.
        /// </summary>
        private const int MaxFontSize = 40;
        public const int MinFontSize = 8;
        /// <summary>
        /// Render transform origin copied at drag start; it weights how much of each step moves the
        /// label's position.
        /// </summary>
        private Point _transformOrigin;
        /// <summary>
        /// Running canvas position during a drag, seeded from the scheme element's X and Y at drag
        /// start and committed on completion.
        /// </summary>
        private double _newX;
        private double _newY;
        /// <summary>
        /// Rotation matching the label's RotateTransform angle at drag start (0 if it has none),
        /// used to turn each drag step.
        /// </summary>
        private Transform _transform;
        /// <summary>
        /// Created on the first double-click and reused for later edits, together with the adorner
        /// that hosts it.
        /// </summary>
        private TextBox _textBox;
        private CanvasAdorner _textBoxAdorner;

        public LabelVisual DecoratedElement { get; set; }

        public LabelVisualDecorator()
        {
            InitializeComponent();

            // NaN Width and Height leave the control sized by its content.
            Width = double.NaN;
            Height = double.NaN;
        }
        
        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var lbl = DecoratedElement;
            // Null when the scheme element is not a LabelElement; editing still opens, but
            // IsInEditMode is not set.
            var lblElement = DecoratedElement.SchemeElement as LabelElement;

            if (_textBox == null)
            {
                _textBox = new TextBox { Background = Brushes.Transparent, FontSize = lbl.FSize };
                _textBox.LostFocus += _textBox_LostFocus;
                _textBox.PreviewKeyDown += _textBox_PreviewKeyDown;
                // The adorner wraps the label's parent; its Canvas takes the TextBox, which is
                // then placed at the label's Canvas.Left/Top.
                _textBoxAdorner = new CanvasAdorner((UIElement)lbl.Parent);
                _textBoxAdorner.Canvas.Children.Add(_textBox);
                // Requires an AdornerLayer above this control in the visual tree.
                var layer = AdornerLayer.GetAdornerLayer(this);
                layer.Add(_textBoxAdorner);
            }

            // Refreshed on every double-click so a reused TextBox shows the current text and font
            // size.
            _textBox.Text = lbl.Text;
            _textBox.FontSize = lbl.FSize;

            Canvas.SetLeft(_textBox, Canvas.GetLeft(lbl));
            Canvas.SetTop(_textBox, Canvas.GetTop(lbl));
            // Hidden keeps the label's layout slot while the editor covers it, and the label is
            // deselected for the edit.
            lbl.Visibility = Visibility.Hidden;
            _textBoxAdorner.Visibility = Visibility.Visible;
            Selector.SetIsSelected(lbl, false);

            _textBox.Focus();

            if (lblElement != null)
                lblElement.IsInEditMode = true;
            // Handled so the double-click does not travel further up the route.
            e.Handled = true;
        }

        private void _textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var lblElement = DecoratedElement.SchemeElement as LabelElement;
            // Without a LabelElement the keys are ignored, so only losing focus ends such an edit.
            if (lblElement == null)
                return;

            if (e.Key == Key.Return)
            {
                DecoratedElement.Text = _textBox.Text;
                _textBoxAdorner.Visibility = Visibility.Collapsed;
                DecoratedElement.Visibility = Visibility.Visible;
                Selector.SetIsSelected(DecoratedElement, true);
                lblElement.IsInEditMode = false;
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // Escape copies the label's text back into the TextBox, so a later LostFocus,
                // which writes the TextBox text to the label, leaves it unchanged.
                _textBox.Text = DecoratedElement.Text;
                _textBoxAdorner.Visibility = Visibility.Collapsed;
                DecoratedElement.Visibility = Visibility.Visible;
                Selector.SetIsSelected(DecoratedElement, true);
                lblElement.IsInEditMode = false;
                e.Handled = true;
            }
        }

        private void _textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty edit is stored as a single space; the width is then recomputed from the new
            // text.
            DecoratedElement.Text = string.IsNullOrEmpty(_textBox.Text) ? " " : _textBox.Text;
            _textBoxAdorner.Visibility = Visibility.Collapsed;
            DecoratedElement.Visibility = Visibility.Visible;
            DecoratedElement.SetWidthByNewElement(DecoratedElement.Text);
        }

        /// <summary>
        /// Flags let a corner combine one horizontal and one vertical side; the Left and Top bits
        /// flip the sign of a change.
        /// </summary>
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
            // On a left or top thumb, motion in the negative direction grows the element, so those
            // sides invert the change.
            int changeWidthSign = thumbType.HasFlag(ThumbType.Left) ? -1 : 1;
            int changeHeightSign = thumbType.HasFlag(ThumbType.Top) ? -1 : 1;

            var hC = horizontalChange;
            var vC = verticalChange;

            // Font size follows vertical motion only: FSize 12 with a bottom thumb dragged down 3
            // gives 15, and a top thumb dragged up 3 (vC -3) also gives 15. A result above 40 or
            // below 8 drops the whole step, position included.
            var newFontSize = DecoratedElement.FSize + changeHeightSign*vC;
            if (newFontSize > MaxFontSize || newFontSize < MinFontSize)
                return;
            DecoratedElement.FSize = newFontSize;

            // With origin (0.5, 0.5) and no rotation, a right-bottom step (4, 3) adds 0.5*4 -
            // 0.5*4 = 0 to X and likewise 0 to Y. A top step with vC -3 adds -1.5 - 1.5 = -3 to Y,
            // so the label moves up.
            var point = _transform.Transform(new Point(hC, vC));
            _newX += (1 - _transformOrigin.X)*point.X - changeWidthSign*_transformOrigin.X*hC;
            _newY += (1 - _transformOrigin.Y)*point.Y - changeHeightSign*_transformOrigin.Y*vC;

            Canvas.SetLeft(DecoratedElement, _newX);
            Canvas.SetTop(DecoratedElement, _newY);
        }

        /// <summary>
        /// Must run before any DragDelta, because it seeds the fields that ResizeVisualByThumb
        /// reads.
        /// </summary>
        private void thumb_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            var renderTransform = DecoratedElement.RenderTransform as RotateTransform;
            _transform = renderTransform != null ? 
                new RotateTransform(renderTransform.Angle) : 
                new RotateTransform(0);
            
            _transformOrigin = DecoratedElement.RenderTransformOrigin;

            // Cleared for the drag; in this class only Loaded sets it to true.
            DecoratedElement.IsCorrectWidth = false;

            _newX = DecoratedElement.SchemeElement.X;
            _newY = DecoratedElement.SchemeElement.Y;
        }

        private void leftTopThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Left thumbs pass no horizontal change, so only their vertical motion counts.
            ResizeVisualByThumb(0, e.VerticalChange, ThumbType.LeftTop);
        }

        private void leftBottomThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            ResizeVisualByThumb(0, e.VerticalChange, ThumbType.LeftBottom);
        }

        private void rightBottomThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            ResizeVisualByThumb(e.HorizontalChange, e.VerticalChange, ThumbType.RightBottom);
        }

        private void rightTopThumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            ResizeVisualByThumb(e.HorizontalChange, e.VerticalChange, ThumbType.RightTop);
        }

        private void thumb_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // The running position is truncated to int and passed with zero width and height; the
            // canvas is then set from PosX/PosY as ApplyChanges left them.
            DecoratedElement.ApplyChanges((int)_newX, (int)_newY, 0, 0);            
            Canvas.SetLeft(DecoratedElement, DecoratedElement.PosX);
            Canvas.SetTop(DecoratedElement, DecoratedElement.PosY);            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // After layout, the rendered size is copied into the element and the width recomputed
            // from the text.
            DecoratedElement.ElementHeight = (float)DecoratedElement.ActualHeight;
            DecoratedElement.ElementWidth = (float)DecoratedElement.ActualWidth;
            DecoratedElement.SetWidthByNewElement(DecoratedElement.Text);
            DecoratedElement.IsCorrectWidth = true;
        }

        
    }
}
