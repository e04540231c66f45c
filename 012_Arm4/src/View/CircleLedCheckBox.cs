/*
 * A LED-style variant of the circle check box whose colour comes from LedColor rather than from
 * Value. It always shows a dot. A click cycles Red to Orange to Green and back to Red, and any
 * change of LedColor redraws the control. Clicks are ignored when LedColor is bound OneWay; the
 * base key handler still checks the binding on Value.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Arm4.View
{
    // ReSharper disable once InconsistentNaming
    internal class CircleLedCheckBox : CircleCheckBox
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("LedColor", typeof(IndicationBlockLedColor), typeof(CircleLedCheckBox), new UIPropertyMetadata(OnColorChanged));

        public bool IsRed => (LedColor == IndicationBlockLedColor.Red);
        public bool IsYellow => (LedColor == IndicationBlockLedColor.Orange);

        public IndicationBlockLedColor LedColor
        {
            get { return (IndicationBlockLedColor)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Has binding to LedColor property and it is ReadOnly?
        /// </summary>
        public new bool IsReadonlyBinding
        {
            get
            {
                var expression = GetBindingExpression(ColorProperty);
                return expression?.ParentBinding.Mode == BindingMode.OneWay;
            }
        }

        ///<inheritdoc/>
        public override void OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (IsReadonlyBinding)
                return; // cannot change always ReadOnly value
            // Trace: Red becomes Orange, Orange becomes Green, and Green or any other colour
            // becomes Red.
            LedColor = (IsRed) ? IndicationBlockLedColor.Orange : (IsYellow) ? IndicationBlockLedColor.Green : IndicationBlockLedColor.Red;
        }

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CircleLedCheckBox control = (CircleLedCheckBox)d;
            control.Update(control.Value);
        }

        protected override void Update(bool value)
        {
            Content = "●";
            // Orange is drawn yellow. Red wins over the other checks, and any colour other than
            // Red or Orange is drawn green.
            Foreground = IsRed ? Brushes.Red : IsYellow ? Brushes.Yellow : Brushes.LimeGreen;
        }
    }
}
