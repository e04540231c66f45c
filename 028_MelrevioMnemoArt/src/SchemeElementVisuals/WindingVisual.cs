/*
 * Internal visual that only sets its own default style key; its constructor just chains to the
 * base constructor and assigns no image.
 */
using Melrevio.MnemoArt.SchemeElementVisuals;
using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    internal class WindingVisual : SchemeElementWithAssignedImageVisual
    {
        static WindingVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WindingVisual), new FrameworkPropertyMetadata(typeof(WindingVisual)));
        }

        public WindingVisual()
            : base()
        {
        }
    }
}
