/*
 * Creates a fixed set of three cassettes on construction. Each one takes its name, bus address and
 * sort index from three parallel static arrays at the same position.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgCassetteList : LzgElementListComponent2<LzgCassette>
    {
        public const string _ComponentName = "Cassettes";
        private const int _CassetteCount = 3; // 2(А) + 1(C) = 3

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public LzgCassetteList(LzgConfig2 owner) : base(owner)
        {
            // The static arrays are declared below, but static initializers run before any
            // instance constructor, so they are already filled here.
            for (int i = 0; i < _CassetteCount; i++)
            {
                var cassette = new LzgCassette();
                Add(cassette);

                cassette.Name = m_CassetteNames[i];
                cassette.BusAddress = m_CassetteBusAddresses[i];
                cassette.IndexForSortName = m_CassetteIndexForSortName[i];
            }
        }

        public LzgCassette GetCassetteByBusAddress(int busAddress)
        {
            // Treats the bus address as a list position. This is correct only while each
            // cassette's address equals its position, as the arrays set up (0, 1, 2).
            return this[busAddress];
        }

        private static string[] m_CassetteNames = {"A1", "A2", "C1"};
        private static int[] m_CassetteBusAddresses = {0, 1, 2};
        /// <summary>
        /// A1 and C1 both get sort index 0, and A2 gets 1.
        /// </summary>
        private static int[] m_CassetteIndexForSortName = {0, 1, 0};
    }
}
