/*
 * A check box variant that draws a dot only while Value is true. The dot's colour comes from two
 * bool properties, IsRed and IsYellow, and a change to either one redraws the control.
 */
using System.Windows;
using System.Windows.Media;

namespace Arm4.View
{
    // ReSharper disable once InconsistentNaming
    internal class StateLedCheckBox : CircleCheckBox
    {
        public static readonly DependencyProperty IsRedProperty = DependencyProperty.Register("IsRed", typeof(bool), typeof(StateLedCheckBox), new UIPropertyMetadata(OnColorChanged));
        public static readonly DependencyProperty IsYellowProperty = DependencyProperty.Register("IsYellow", typeof(bool), typeof(StateLedCheckBox), new UIPropertyMetadata(OnColorChanged));

        public bool IsRed
        {
            get { return (bool)GetValue(IsRedProperty); }
            set { SetValue(IsRedProperty, value); }
        }

        public bool IsYellow
        {
            get { return (bool)GetValue(IsYellowProperty); }
            set { SetValue(IsYellowProperty, value); }
        }

        /// <summary>
        /// Both colour properties share this callback, so the control redraws with the current
        /// Value whenever either flag changes.
        /// </summary>
        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            StateLedCheckBox control = (StateLedCheckBox)d;
            control.Update(control.Value);
        }

        protected override void Update(bool value)
        {
            Content = value ? "●" : "   ";
            // Red takes priority if both flags are set; with neither set, the dot is lime green.
            Foreground = IsRed ? Brushes.Red : IsYellow ? Brushes.Yellow : Brushes.LimeGreen;
        }
    }
}
