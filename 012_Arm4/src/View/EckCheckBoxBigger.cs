using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    internal class EckCheckBoxBigger: CircleCheckBox
    {
        /// <summary>
        /// Обновление чекбокса, Value=true - закрашенный красный, Value=false - не закрашенный цвета темы
        /// </summary>
        /// <param name="value">значение</param>
        protected override void Update(bool value)
        {
            // These are larger circle glyphs than the ones in EckCheckBox; otherwise the behaviour
            // is the same.
            Content = value ? "⬤" : "◯";
            Foreground = value ? Brushes.Red : (Brush)ThemeManager.FindResource("DefaultForeground", Brushes.Black);
           
        }
    }
}
