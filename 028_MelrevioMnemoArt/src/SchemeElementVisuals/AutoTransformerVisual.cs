/*
 * Auto-transformer visual that only registers its own default style key; its constructor adds
 * nothing to the base constructor and assigns no image.
 */
using Melrevio.MnemoArt.SchemeElementVisuals;
using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class AutoTransformerVisual : SchemeElementWithAssignedImageVisual
    {
        static AutoTransformerVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AutoTransformerVisual), new FrameworkPropertyMetadata(typeof(AutoTransformerVisual)));
        }

        public AutoTransformerVisual()
            : base()
        {
        }
    }
}
