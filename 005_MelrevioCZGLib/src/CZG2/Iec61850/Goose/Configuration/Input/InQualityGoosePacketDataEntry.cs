/*
 * Exposes the quality of one incoming GOOSE data entry as a signal source, identified by its
 * packet number and entry number. Both numbers are computed on every read from the entry's current
 * position, so reordering packets or entries changes IdSource and SourceName.
 */
using System;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration.Input
{
    public class InQualityGoosePacketDataEntry
        : ISignalSource
    {
        public InGoosePacketDataEntry DataEntry;
        
        #region Implementation of ISignalSource
        public string IdSource
        {
            get { return String.Format("{0},{1},{2}", NumberIndex, NumberIndex2, (int)SourceType); }
        }

        public string SourceName
        {
            get
            {
                // A bitstring2 entry gets a ".Bit" suffix, for example "Quality Goose.In.1.2.Bit".
                return "Quality Goose.In." + NumberIndex + "." + NumberIndex2
                    + (DataEntry.DataType == InGoosePacketDataEntryType.bitstring2 ? ".Bit" : "");
            }
        }

        public SignalSourceType SourceType
        {
            get { return SignalSourceType.QualityGoose; }
        }

        public int NumberIndex
        {
            get { return DataEntry.Owner.Index + 1; }
        }

        public int NumberIndex2
        {
            // IndexOf is zero-based, so the third entry of its packet gives 3.
            get { return DataEntry.Owner.DataEntries.IndexOf(DataEntry) + 1; }
        }

        public string CreateCircuitIdSource(int sourceParam)
        {
            // Appends sourceParam as a fourth comma-separated field after IdSource.
            return String.Format("{0},{1}", IdSource, sourceParam);
        }

        #endregion
        
        public InQualityGoosePacketDataEntry(InGoosePacketDataEntry dataEntry)
        {
            this.DataEntry = dataEntry;
        }
    }
}
