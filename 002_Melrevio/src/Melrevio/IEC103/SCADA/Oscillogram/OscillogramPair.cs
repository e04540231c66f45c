/*
 * Pairs a raw oscillogram file with its parsed OscillogramBase model; both references are fixed at
 * construction and are not checked for null.
 */
using System;
using Pelvivik.Oscill.Business;

namespace Melrevio.IEC103.SCADA.Oscillogram
{
    /// <summary>
    /// Пара файло и его представления
    /// </summary>
    [Serializable]
    public class OscillogramPair
    {
        private readonly OscillogramBase _handled;

        private readonly OscillogramData _raw;

        public OscillogramPair(OscillogramData raw, OscillogramBase handled)
        {
            _raw = raw;
            _handled = handled;
        }

        public OscillogramData Raw
        {
            get { return _raw; }
        }

        public OscillogramBase Handled
        {
            get { return _handled; }
        }
    }
}
