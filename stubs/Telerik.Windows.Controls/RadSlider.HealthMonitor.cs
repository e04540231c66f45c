// Stand-in for Telerik UI for WPF (not served here): RadSlider's DragDelta, raised while its thumb is dragged, with the slider's new value.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadDragDeltaEventArgs : RoutedEventArgs
    {
        public double Value { get; set; }
    }

    public partial class RadSlider
    {
        public event EventHandler<RadDragDeltaEventArgs> DragDelta;

        protected override void OnThumbDragDelta(DragDeltaEventArgs e)
        {
            base.OnThumbDragDelta(e);
            DragDelta?.Invoke(this, new RadDragDeltaEventArgs { Value = Value });
        }
    }
}
