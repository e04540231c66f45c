using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using UserControl = System.Windows.Controls.UserControl;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для BreakerVisual.xaml
    /// предназначен для отображения Выключателя, которые имеет одно состояния (Отключен), используется на анимированной мнемосхеме
    /// </summary>
    public class BreakerVisual : SwitchElementVisualBase
    {
        static BreakerVisual()
        {
            // Points WPF at the BreakerVisual style; without it the switch base class template
            // would be used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BreakerVisual), new FrameworkPropertyMetadata(typeof(BreakerVisual)));
        }
        public BreakerVisual()
        {
            // Each visual gets its own BreakerImage, so the drawn shape does not depend on the
            // element loaded later.
            AssignImage(new BreakerImage());
        }
    }
}
