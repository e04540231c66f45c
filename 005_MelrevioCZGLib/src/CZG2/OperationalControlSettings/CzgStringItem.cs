/*
 * A named string element held in a CzgStringList and displayed by its Name.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class CzgStringItem : CZGElement<CzgStringList>
    {
        public override string ToString()
        {
            return Name;
        }
    }
}
