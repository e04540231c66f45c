/*
 * Plain settable holder pairing a Fun byte and an Inf byte with a display name for one discrete
 * channel; ConvertToComtradeOscillogram receives arrays of these.
 */
namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    public class DiscreteChannelInfo
    {
        private byte _fun;
        private byte _inf;
        private string _name;

        public byte Fun
        {
            get { return _fun; }
            set { _fun = value; }
        }

        public byte Inf
        {
            get { return _inf; }
            set { _inf = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
