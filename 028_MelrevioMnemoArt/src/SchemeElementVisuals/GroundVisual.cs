using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using UserControl = System.Windows.Controls.UserControl;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для GroundVisual.xaml
    /// предназначен для отображения Заземления, который используется на обычной мнемосхеме
    /// </summary>
    public class GroundVisual : SchemeElementWithAssignedImageVisual
    {
        static GroundVisual()
        {
            // Without this override WPF would look up the base class style instead of the
            // GroundVisual template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroundVisual), new FrameworkPropertyMetadata(typeof(GroundVisual)));
        }
    }
}
