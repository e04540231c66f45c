/*
 * Visual chosen for element types named ShuntingReactor or ShuntingReactorElement. It inherits all
 * behaviour and only points default style lookup at its own type.
 */
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.MnemoArt.SchemeElementVisuals;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class ShuntingReactorVisual : SchemeElementWithAssignedImageVisual
    {
        static ShuntingReactorVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShuntingReactorVisual), new FrameworkPropertyMetadata(typeof(ShuntingReactorVisual)));
        }
    }
}
