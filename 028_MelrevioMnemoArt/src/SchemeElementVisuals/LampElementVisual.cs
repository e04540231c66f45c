/*
 * Switch-base visual that registers its own default style key and assigns a new LampElementImage
 * on each construction, passing false to AssignImage.
 */
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    using System.Windows;

    using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

    public class LampElementVisual : SwitchElementVisualBase
    {
        static LampElementVisual()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LampElementVisual), new FrameworkPropertyMetadata(typeof(LampElementVisual)));
        }

        public LampElementVisual()
        {
            this.AssignImage(new LampElementImage(), false);
        }
    }
}
