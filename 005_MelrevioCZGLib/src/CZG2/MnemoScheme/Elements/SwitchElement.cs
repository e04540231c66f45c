/*
 * Defines the switch scheme element. It gives SwitchElementBase a new SwitchImage and the flag
 * true, and returns a localized description.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [System.Serializable]
    public class SwitchElement : SwitchElementBase
    {
        /// <summary>
        /// Each switch element creates its own SwitchImage instance.
        /// </summary>
        public SwitchElement()
            : base(new SwitchImage(), true)
        {
        }

        public override string Description
        {
            // The text is read from the resources on every get, not cached.
            get { return Properties.Resources.SwitchElement; }
        }
    }
}
