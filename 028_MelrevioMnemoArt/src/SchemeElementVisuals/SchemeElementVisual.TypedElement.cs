/*
 * Gives SchemeElementVisual a typed SchemeElement property that casts the stored element; an
 * element of another type makes the getter throw InvalidCastException.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public abstract class SchemeElementVisual<TSchemeElement> : SchemeElementVisual where TSchemeElement : MnemoSchemeElement
    {
        public new TSchemeElement SchemeElement
        {
            get { return (TSchemeElement)base.SchemeElement; }
            set { base.SchemeElement = value; }
        }
    }
}
