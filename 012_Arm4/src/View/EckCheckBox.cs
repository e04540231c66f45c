using System.Windows;
using System.Windows.Media;

namespace Arm4.View
{
    /// <summary>
    /// Чекбокс для галочек в ЭЦК
    /// </summary>
    internal class EckCheckBox : CircleCheckBox
    {
        /// <summary>
        /// Обновление чекбокса, Value=true - закрашенный красный, Value=false - не закрашенный цвета темы
        /// </summary>
        /// <param name="value">значение</param>
        protected override void Update(bool value)
        {
            Content = value ? "●" : "○";
            // When false, the symbol is a hollow circle in the theme colour, with black as the
            // fallback.
            Foreground = value ? Brushes.Red : (Brush)ThemeManager.FindResource("DefaultForeground", Brushes.Black);
        }
    }
}
