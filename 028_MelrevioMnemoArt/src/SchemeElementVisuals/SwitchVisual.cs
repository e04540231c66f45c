/*
 * Visual chosen for element types named Switch or SwitchElement. It uses the switch behaviour of
 * SwitchElementVisualBase, assigns a SwitchImage on construction and has its own default style
 * key.
 */
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class SwitchVisual
        : SwitchElementVisualBase
    {
        static SwitchVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SwitchVisual),
                new FrameworkPropertyMetadata(typeof(SwitchVisual)));
        }

        public SwitchVisual()
        {
            AssignImage(new SwitchImage(), false);
        }
    }
}
