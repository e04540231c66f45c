/*
 * Visual chosen for element types named Truck or TruckElement. It uses the switch behaviour of
 * SwitchElementVisualBase, assigns a TruckImage on construction and has its own default style key.
 */
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class TruckVisual
        : SwitchElementVisualBase
    {
        static TruckVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TruckVisual),
                new FrameworkPropertyMetadata(typeof(TruckVisual)));
        }

        public TruckVisual()
        {
            AssignImage(new TruckImage(), false);
        }
    }
}
