/*
 * Event data for a change of an imos FS address, holding the imos and its previous address as an
 * object.
 */
using System;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    [Serializable]
    public class ImosFSAddressChangedEventArgs : CZG.CzgObjectEventArgs<CzgImos2>
    {
        public object PreviousValue { get; private set; }

        public ImosFSAddressChangedEventArgs(CzgImos2 element, string prevValue)
            : base(element)
        {
            PreviousValue = prevValue;
        }
    }
}
