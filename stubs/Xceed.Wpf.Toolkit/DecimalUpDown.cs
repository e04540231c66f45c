// Stand-in for the Xceed WPF toolkit (not served here): DecimalUpDown as a text box holding a decimal value.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class DecimalUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(decimal?), typeof(DecimalUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((DecimalUpDown)d).Text = ((decimal?)e.NewValue)?.ToString(CultureInfo.CurrentCulture) ?? string.Empty));

        public decimal? Value { get => (decimal?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        public decimal? Minimum { get; set; }

        public decimal? Maximum { get; set; }

        public decimal Increment { get; set; } = 1;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var v)) Value = v;
        }
    }
}
