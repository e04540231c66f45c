/*
 * Fills LzgSizeGooseInOutMsg from the MaxDataSizeGooseInOutMsg section when it exists; otherwise
 * nothing is set and both tables stay null. Every figure comes from a named element, with
 * parameter 3 for the Fix variant and parameter 4 for the Bix variant. Each header size sums eight
 * field sizes, the three GOOSE envelope sizes and eleven times a per-parameter header overhead.
 * Each type's size is its own entry plus a per-signal overhead.
 */
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG2
{
  class LzgSizeGooseInOutMsgLoadAlgorithm : ILZGComponentLoadAlgorithm
  {
    public void Load(IETALReader lzgReader, LzgComponent component)
    {
      // The cast throws InvalidCastException if the component is not an LzgSizeGooseInOutMsg.
      Load(lzgReader, (LzgSizeGooseInOutMsg) component);
    }

    protected virtual void Load(IETALReader lzgReader, LzgSizeGooseInOutMsg sizeGooseOut)
    {
      // The section name is written out here instead of taken from sizeGooseOut.ComponentName.
      // Both are "MaxDataSizeGooseInOutMsg", so renaming one needs the other changed too.
      var sect = "MaxDataSizeGooseInOutMsg";
      // Fixed count used only as the multiplier of serviceDataHeadForEachParam in both header
      // sums.
      const int headerParamsCount = 11;
      // When the section is missing, the tables remain null and ExistsGooseSizeSection reports
      // false.
      if (lzgReader.SectionExists(sect))
      {
        // Only parameter 3 is read for the maximum APDU size, so there is a single value shared by
        // both variants.
        sizeGooseOut.MaxGooseApduSizeOutMsg = lzgReader.ReadElementParameterAsInt(sect, "maxGooseApduSize", 3);
        // Envelope size made of the GOOSE, goosePdu and allData elements, kept per variant and
        // folded into the header sums below.
        var gooseSizeFix = lzgReader.ReadElementParameterAsInt(sect, "GOOSE", 3) +
                           lzgReader.ReadElementParameterAsInt(sect, "goosePdu", 3) +
                           lzgReader.ReadElementParameterAsInt(sect, "allData", 3);
        var gooseSizeBix = lzgReader.ReadElementParameterAsInt(sect, "GOOSE", 4) +
                           lzgReader.ReadElementParameterAsInt(sect, "goosePdu", 4) +
                           lzgReader.ReadElementParameterAsInt(sect, "allData", 4);
        // If the eight fields are 2 bytes each in column 3, the envelope sum is 6 and
        // serviceDataHeadForEachParam is 2, then the Fix header is 16 + 6 + 11*2 = 44.
        sizeGooseOut.HeaderGooseSizeOutMsgFix = lzgReader.ReadElementParameterAsInt(sect, "timeAllowedToLiv", 3) +
                                                lzgReader.ReadElementParameterAsInt(sect, "T", 3) +
                                                lzgReader.ReadElementParameterAsInt(sect, "stNum", 3) +
                                                lzgReader.ReadElementParameterAsInt(sect, "sqNum", 3) +
                                                lzgReader.ReadElementParameterAsInt(sect, "simulation", 3) +
                                                lzgReader.ReadElementParameterAsInt(sect, "confRev", 3) +
                                                lzgReader.ReadElementParameterAsInt(sect, "ndsCom", 3) +
                                                lzgReader.ReadElementParameterAsInt(sect, "numDatSetEntries", 3) +
                                                gooseSizeFix +
                                                headerParamsCount*lzgReader.ReadElementParameterAsInt(sect, "serviceDataHeadForEachParam", 3);


        // Same sum read from column 4, since the two variants differ only in the column read.
        sizeGooseOut.HeaderGooseSizeOutMsgBix = lzgReader.ReadElementParameterAsInt(sect, "timeAllowedToLiv", 4) +
                                                 lzgReader.ReadElementParameterAsInt(sect, "T", 4) +
                                                 lzgReader.ReadElementParameterAsInt(sect, "stNum", 4) +
                                                 lzgReader.ReadElementParameterAsInt(sect, "sqNum", 4) +
                                                 lzgReader.ReadElementParameterAsInt(sect, "simulation", 4) +
                                                 lzgReader.ReadElementParameterAsInt(sect, "confRev", 4) +
                                                 lzgReader.ReadElementParameterAsInt(sect, "ndsCom", 4) +
                                                 lzgReader.ReadElementParameterAsInt(sect, "numDatSetEntries", 4) +
                                                 gooseSizeBix +
                                                 headerParamsCount * lzgReader.ReadElementParameterAsInt(sect, "serviceDataHeadForEachParam", 4);

        // Per-signal overhead added to every type's own size in the matching table.
        var sizeByteFix = lzgReader.ReadElementParameterAsInt(sect, "serviceDataSignalsForEachParam", 3);
        var sizeByteBix = lzgReader.ReadElementParameterAsInt(sect, "serviceDataSignalsForEachParam", 4);

        // The table covers the eight listed types, and any other type counts 0 in CalcSumSize. A
        // bool entry of 1 with an overhead of 2 is stored as 3.
        sizeGooseOut.TypeSizeByteFix = new Dictionary<InGoosePacketDataEntryType, int>
        {
          {
            InGoosePacketDataEntryType.none,
            lzgReader.ReadElementParameterAsInt(sect, "none", 3) + sizeByteFix
          },
          {
            InGoosePacketDataEntryType.@bool,
            lzgReader.ReadElementParameterAsInt(sect, "bool", 3) + sizeByteFix
          },
          {
            InGoosePacketDataEntryType.bitstring2,
            lzgReader.ReadElementParameterAsInt(sect, "bitstring2", 3) + sizeByteFix
          },
          {
            InGoosePacketDataEntryType.@float,
            lzgReader.ReadElementParameterAsInt(sect, "float", 3) + sizeByteFix
          },
          {
            InGoosePacketDataEntryType.quality,
            lzgReader.ReadElementParameterAsInt(sect, "quality", 3) + sizeByteFix
          },
          {
            InGoosePacketDataEntryType.timestamp,
            lzgReader.ReadElementParameterAsInt(sect, "timestamp", 3) + sizeByteFix
          },
          {
            InGoosePacketDataEntryType.sps,
            lzgReader.ReadElementParameterAsInt(sect, "sps", 3) + sizeByteFix
          },
          {
            InGoosePacketDataEntryType.dps,
            lzgReader.ReadElementParameterAsInt(sect, "dps", 3) + sizeByteFix
          }
        };

        // The Bix table mirrors the Fix one, using column 4 values and the Bix overhead.
        sizeGooseOut.TypeSizeByteBix = new Dictionary<InGoosePacketDataEntryType, int>
        {
          {
            InGoosePacketDataEntryType.none,
            lzgReader.ReadElementParameterAsInt(sect, "none", 4) + sizeByteBix
          },
          {
            InGoosePacketDataEntryType.@bool,
            lzgReader.ReadElementParameterAsInt(sect, "bool", 4) + sizeByteBix
          },
          {
            InGoosePacketDataEntryType.bitstring2,
            lzgReader.ReadElementParameterAsInt(sect, "bitstring2", 4) + sizeByteBix
          },
          {
            InGoosePacketDataEntryType.@float,
            lzgReader.ReadElementParameterAsInt(sect, "float", 4) + sizeByteBix
          },
          {
            InGoosePacketDataEntryType.quality,
            lzgReader.ReadElementParameterAsInt(sect, "quality", 4) + sizeByteBix
          },
          {
            InGoosePacketDataEntryType.timestamp,
            lzgReader.ReadElementParameterAsInt(sect, "timestamp", 4) + sizeByteBix
          },
          {
            InGoosePacketDataEntryType.sps,
            lzgReader.ReadElementParameterAsInt(sect, "sps", 4) + sizeByteBix
          },
          {
            InGoosePacketDataEntryType.dps,
            lzgReader.ReadElementParameterAsInt(sect, "dps", 4) + sizeByteBix
          }
        };
      }
    }
  }
}
