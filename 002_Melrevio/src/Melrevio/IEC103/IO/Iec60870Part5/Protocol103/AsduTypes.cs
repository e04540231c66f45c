/*
 * Declares an abstract ASDU base that exposes a type identification, and event arguments that pass
 * a received ASDU to AsduReceived handlers along with settable NotAccepted and RefusedAsdu values.
 */
using System;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
    public abstract class AsduBase
    {
        protected abstract TypeIdentification Type { get; }
    }

    public class AsduEventArgs: EventArgs
    {
        private readonly PermanentAsdu _asdu;

        public AsduEventArgs(PermanentAsdu asdu) { _asdu = asdu; }
        public PermanentAsdu Asdu { get { return _asdu; } }
        public bool NotAccepted { get; set; }
        public AlterableAsdu RefusedAsdu { get; set; }
    }
}
