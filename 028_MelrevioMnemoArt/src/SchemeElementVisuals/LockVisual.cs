using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using UserControl = System.Windows.Controls.UserControl;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для LockVisual.xaml
    /// предназначен для отображения Выключателя, которые имеет одно состояния (Отключен), используется на обычной мнемосхеме
    /// </summary>
    public class LockVisual : SwitchElementVisualBase
    {
        static LockVisual()
        {
            // Points WPF at the LockVisual style; without it the switch base class template would
            // be used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LockVisual), new FrameworkPropertyMetadata(typeof(LockVisual)));
        }
        public LockVisual()
        {
            // Each visual gets its own LockImage.
            AssignImage(new LockImage());
        }

    }
}
