/*
 * Subclasses SchemeElementWithAssignedImageVisual and makes WPF look up a style keyed on
 * ArrowVisual itself rather than the base.
 */
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    using System.Windows;

    public class ArrowVisual : SchemeElementWithAssignedImageVisual
    {
        static ArrowVisual()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ArrowVisual), new FrameworkPropertyMetadata(typeof(ArrowVisual)));
        }

    }
}
