/*
 * Two plain holders with public fields and no logic: one keeps three file sizes, a count and a
 * list of dates; the other keeps a byte list plus two integer counters.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.ARM.OscillFS
{
    internal class OscillInfoZone
    {
        public int CfgFileSize;
        public int CountOscill;
        public int DatFileSize;
        public List<DateTime> OscillDates = new List<DateTime>();
        public int TxtFileSize;
    }

    internal class OscillReaderZone
    {
        public int EffectiveBytes;
        public int ExchangeNumber;
        public List<byte> Data = new List<byte>();
    }
}
