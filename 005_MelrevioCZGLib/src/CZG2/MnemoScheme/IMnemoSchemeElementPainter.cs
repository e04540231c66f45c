/*
 * Declares painting for mnemo-scheme elements. Every overload except the LabelElement one also
 * takes a stateIndex.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.CZGLib.CZG2.MnemoScheme
{
    public interface IMnemoSchemeElementPainter
    {
        void Paint(MnemoSchemeElement mnemoSchemeElement, int stateIndex);
        void Paint(LabelElement labelElement);
        void Paint(UserElement userElement, int stateIndex);
        void Paint(UserDynamicElement userDynamicElement, int stateIndex);
    }
}
