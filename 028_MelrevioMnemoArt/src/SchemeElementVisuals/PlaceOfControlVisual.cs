/*
 * Subclasses UserDynamicElementVisual with an empty constructor and adds no behaviour.
 */
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

    public class PlaceOfControlVisual : UserDynamicElementVisual
    {
        public PlaceOfControlVisual()
        {
        }
    }
}
