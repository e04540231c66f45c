/*
 * A WPF control for logic elements that carry a State value. It adds a float State dependency
 * property to PrimitiveControl and draws by passing the shared DrawTools to the PrimitiveViewModel
 * in its DataContext.
 */
using System.Windows;
using System.Windows.Media;

namespace Arm4.View
{
    class ActiveElementControl : PrimitiveControl
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to 0. AffectsRender means any change to State invalidates the visual, so
        /// OnRender runs again.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(float), typeof(ActiveElementControl), new FrameworkPropertyMetadata(0f, FrameworkPropertyMetadataOptions.AffectsRender));

        public float State
        {
            get { return (float)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        #endregion // Dependency Properties

        #region Drawing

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
