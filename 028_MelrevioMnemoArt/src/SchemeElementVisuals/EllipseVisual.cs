using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using UserControl = System.Windows.Controls.UserControl;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для EllipseVisual.xaml
    /// предназначен для отображения Эллипса, который используется на обычной мнемосхеме
    /// </summary>
    public class EllipseVisual : SchemeElementWithAssignedImageVisual
    {
        static EllipseVisual()
        {
            // Without this override WPF would look up the base class style instead of the
            // EllipseVisual template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EllipseVisual), new FrameworkPropertyMetadata(typeof(EllipseVisual)));
        }
    }
}
