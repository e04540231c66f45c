using System.Windows.Media;
using System.Windows;

namespace Arm4.View
{
    /// <summary>
    /// Чекбокс для отслеживаемых команд
    /// </summary>
    internal class TrakingCmdCheckBox : CircleCheckBox
    {
        /// <summary>
        /// Обновление чекбокса, Value=true - закрашенный зеленый, Value=false - не закрашенный цвета темы
        /// </summary>
        /// <param name="value">значение</param>
        protected override void Update(bool value)
        {
            Content = value ? "●" : "○";
            // Same as EckCheckBox except that the filled state is green.
            Foreground = value ? Brushes.LimeGreen : (Brush)ThemeManager.FindResource("DefaultForeground", Brushes.Black);
        }
    }
}
