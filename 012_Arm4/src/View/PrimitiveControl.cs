/*
 * Base WPF control that draws one element of a logic scheme by handing a shared, statically built
 * DrawTools set to the PrimitiveViewModel in its DataContext. It also adds a FoundState flag whose
 * changes trigger a redraw.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Arm4.View
{
    /// <summary>
    /// Represents a graphical primitive logical scheme.
    /// </summary>
    class PrimitiveControl : Control
    {
        #region Public static members

        /// <summary>
        /// Basic drawing tools properties.
        /// </summary>
        protected static readonly DrawTools DrawTools;

        /// <summary>
        /// Flag selected logic element.
        /// </summary>
        public static readonly DependencyProperty FoundStateProperty;
        #endregion

        #region Properties

        public bool FoundState
        {
            get { return (bool)GetValue(FoundStateProperty); }
            set { SetValue(FoundStateProperty, value); }
        }

        #endregion // Properties

        #region Static construction
        /// <summary>
        /// Default drawing tools properties.
        /// </summary>
        static PrimitiveControl()
        {
            // AffectsRender makes a FoundState change invalidate the visual, so OnRender runs
            // again.
            FoundStateProperty = DependencyProperty.Register("FoundState", typeof(bool), typeof(PrimitiveControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

            // This runs once per application, the first time the type is used. It needs
            // Application.Current and the DefaultForeground and DefaultBackground resources, and
            // DefaultForeground must be a SolidColorBrush or the cast throws. Pen colours
            // therefore follow the theme that is in effect at that moment.
            var foregroundBrush = ((SolidColorBrush)Application.Current.FindResource("DefaultForeground"));
            var resOpaScaleBrush = new SolidColorBrush(foregroundBrush.Color) {Opacity = 0.7};

            // The dash pattern is 10 on and 5 off, in multiples of pen thickness, starting at
            // offset 0. It is shared by DashPen and RedDashPen.
            var values = new DoubleCollection {10, 5};
            var dashStyle = new DashStyle(values, 0);
            var redBrush = new SolidColorBrush(Colors.Red);
            DrawTools = new DrawTools
            {
                Typeface = new Typeface("Segoe UI"),
                Pen = new Pen(foregroundBrush, 1),
                Brush = (Brush)Application.Current.FindResource("DefaultBackground"),
                OpacityPen = new Pen(resOpaScaleBrush, 1),
                ThinPen = new Pen(resOpaScaleBrush, 0.5),   // сетка
                DashPen = new Pen(foregroundBrush, 1) { DashStyle = dashStyle },// джампер
                RedPen = new Pen(redBrush, 1),    // красное перо
                GreenPen = new Pen(Brushes.Green, 1),  // зеленое перо
                BluePen = new Pen(Brushes.Blue, 1),   // синее перо
                MagentaPen = new Pen(Brushes.Magenta, 1),  // пурпурное перо
                GrayPen = new Pen(Brushes.Gray, 1),   // серое перо
                RedDashPen = new Pen(redBrush, 1) {DashStyle = dashStyle}  // красный джампер
            };
        }
        #endregion // Static construction

        #region Drawing
        /// <summary>
        /// Without a PrimitiveViewModel context, nothing is drawn. Otherwise all drawing is
        /// delegated to the view model.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            var viewModel = DataContext as PrimitiveViewModel;

            if (viewModel == null)
                return; // do nothing if now data context

            viewModel.Render(dc, DrawTools);
        }
        #endregion // Drawing
    }
}
