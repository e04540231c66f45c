using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using UserControl = System.Windows.Controls.UserControl;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для RectangleVisual.xaml
    /// предназначен для отображения Прямоугольника, который используется на обычной мнемосхеме
    /// </summary>
    public class RectangleVisual : SchemeElementWithAssignedImageVisual
    {
        static RectangleVisual()
        {
            // Without this override WPF would use the base class style instead of the
            // RectangleVisual template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RectangleVisual), new FrameworkPropertyMetadata(typeof(RectangleVisual)));
        }
    }
}
