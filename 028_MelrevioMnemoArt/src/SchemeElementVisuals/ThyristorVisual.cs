/*
 * Internal visual that only registers its own default style key; its constructor adds nothing to
 * the base constructor and assigns no image.
 */
using Melrevio.MnemoArt.SchemeElementVisuals;
using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    internal class ThyristorVisual : SchemeElementWithAssignedImageVisual
    {
        static ThyristorVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ThyristorVisual), new FrameworkPropertyMetadata(typeof(ThyristorVisual)));
        }

        public ThyristorVisual()
            : base()
        {
        }
    }
}
