/*
 * Reads one protocol's counter layout from the section named at construction, splitting counters
 * between two memory regions. Load picks one of three exclusive layouts: serial when the
 * OneInterfaceCounters key exists, sampled values when the section is Sampled_Values, and
 * otherwise general counters with client and optional sub-client groups. Each layout reads
 * per-region counts from fixed parameter positions, then pulls counter records C1, C2 and so on
 * through LoadCounter or LoadSvCounter in one running sequence, so loop order decides which record
 * lands in which list. Counter types are looked up in the owner's CounterTypes, which must already
 * be filled.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;

using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgProgramProtocolCounters : Melrevio.CZGLib.LZG.LzgElement<LzgProgramProtocolsList>
    {
        /// <summary>
        /// Set only by the constructor; Load does not read it.
        /// </summary>
        public LzgProgramProtocol Protocol { get; private set; }

        /// <summary>
        /// Names the section that every read in Load uses, and decides IsSv.
        /// </summary>
        public string SectionName { get; private set; }

        /// <summary>
        /// True only after a Load that found the OneInterfaceCounters key, and false before any
        /// Load.
        /// </summary>
        public bool IsSerial { get; private set; }

        //---------------------------------------------------
        public LzgProgramProtocolCountersRegion Region1;
        /// <summary>
        /// Both regions take the same fields from the same records, with Region2 using later
        /// parameter positions, such as 7 and 8 for the counts where Region1 uses 0 and 1.
        /// </summary>
        public LzgProgramProtocolCountersRegion Region2;
        //---------------------------------------------------

        //---------------------------------------------------
        public int MaxNumClients { get; set; }
        /// <summary>
        /// Read from ClientCounters2 parameter 0 only in the general layout and only when that
        /// record has parameters; otherwise it stays 0.
        /// </summary>
        public int SubMaxNumClients { get; set; }

        private int _activeCountCounterNumber;
        public int ActiveCountCounterNumber
        {
            get => _activeCountCounterNumber;
            set
            {
                _activeCountCounterNumber = value;
                // The flag only latches on, so setting a nonzero number and then 0 leaves
                // HasActiveCountAttribute true.
                if (value != 0) HasActiveCountAttribute = true;
            }
        }

        public bool HasActiveCountAttribute { get; private set; }

        /// <summary>
        /// Load sets it true only in the general layout when ClientCounters2 has parameters, and
        /// never sets it false.
        /// </summary>
        public bool HasSubGroup { get; set; }
        //---------------------------------------------------

        public bool IsSv => SectionName == "Sampled_Values";

        public LzgProgramProtocolCounters(LzgProgramProtocolsList owner, string sectionName, LzgProgramProtocol protocol) : base(owner)
        {
            SectionName = sectionName;
            Protocol = protocol;

            // Both regions start with empty lists, and Load only appends to them without clearing.
            Region1 = new LzgProgramProtocolCountersRegion();
            Region2 = new LzgProgramProtocolCountersRegion();

            HasActiveCountAttribute = false;
        }

        /// <summary>
        /// Serial is tested before SV, so a Sampled_Values section that also has
        /// OneInterfaceCounters loads as serial with plain counters. Every read passes 0 or an
        /// empty string as its default.
        /// </summary>
        public void Load(IETALReader lzgReader)
        {
            // Parameter 0 of the Name record holds the Russian name and parameter 1 the English
            // one.
            Name_Param.Ru = lzgReader.ReadElementParameterAsString(SectionName, "Name", 0, string.Empty);
            Name_Param.En = lzgReader.ReadElementParameterAsString(SectionName, "Name", 1, string.Empty);

            Region1.MemRegion = lzgReader.ReadElementParameterAsInt(SectionName, "MemRegion", 0, 0);
            Region2.MemRegion = lzgReader.ReadElementParameterAsInt(SectionName, "MemRegion", 1, 0);

            // Only the key's presence matters here; its values are read below.
            IsSerial = lzgReader.KeyExists(SectionName, "OneInterfaceCounters");

            if (IsSerial)
            {
                // Region1 counts come from parameters 0 and 1 and Region2 counts from 7 and 8; the
                // positions in between are not read.
                Region1.OneInterfaceNumWords    = lzgReader.ReadElementParameterAsInt(SectionName, "OneInterfaceCounters", 0, 0);
                Region1.OneInterfaceNumCounters = lzgReader.ReadElementParameterAsInt(SectionName, "OneInterfaceCounters", 1, 0);

                Region2.OneInterfaceNumWords    = lzgReader.ReadElementParameterAsInt(SectionName, "OneInterfaceCounters", 7, 0);
                Region2.OneInterfaceNumCounters = lzgReader.ReadElementParameterAsInt(SectionName, "OneInterfaceCounters", 8, 0);

                // counterIndex runs across both loops: with 3 Region1 counters and 2 Region2
                // counters, C1 to C3 go to Region1 and C4 to C5 go to Region2.
                int counterIndex = 1;

                // A count of 0 or less skips the loop, and no records are read for that region.
                for (int counterRunner = 0; counterRunner < Region1.OneInterfaceNumCounters; counterRunner++)
                {
                    LzgProgramProtocolCounter counter;
                    counterIndex = LoadCounter(lzgReader, counterIndex, out counter);
                    Region1.Counters.Add(counter);
                }

                for (int counterRunner = 0; counterRunner < Region2.OneInterfaceNumCounters; counterRunner++)
                {
                    LzgProgramProtocolCounter counter;
                    counterIndex = LoadCounter(lzgReader, counterIndex, out counter);
                    Region2.Counters.Add(counter);
                }
            }
            else if (IsSv)
            {
                Region1.GeneralNumWords    = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 0, 0);
                Region1.GeneralNumCounters = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 1, 0);
                // Parameter 2 sets ActiveCountCounterNumber, and any nonzero value also sets
                // HasActiveCountAttribute.
                ActiveCountCounterNumber   = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 2, 0);

                Region2.GeneralNumWords    = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 7, 0);
                Region2.GeneralNumCounters = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 8, 0);

                // The SV layout reads the client fields but loads no client counters; only general
                // counters are read, and they are read as SV counters with extra fields.
                MaxNumClients = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 0, 0);

                Region1.ClientOffset     = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 5, 0);
                Region1.ClientNumWords   = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 6, 0);
                Region1.ClientNumCounters= lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 7, 0);

                Region2.ClientOffset     = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 12, 0);
                Region2.ClientNumWords   = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 13, 0);
                Region2.ClientNumCounters= lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 14, 0);

                // Both SV loops share one running index, as in the serial layout.
                int counterIndex = 1;

                for (int counterRunner = 0; counterRunner < Region1.GeneralNumCounters; counterRunner++)
                {
                    LzgSvProtocolCounter counter;
                    counterIndex = LoadSvCounter(lzgReader, counterIndex, out counter);
                    Region1.Counters.Add(counter);
                }

                for (int counterRunner = 0; counterRunner < Region2.GeneralNumCounters; counterRunner++)
                {
                    LzgSvProtocolCounter counter;
                    counterIndex = LoadSvCounter(lzgReader, counterIndex, out counter);
                    Region2.Counters.Add(counter);
                }
            }
            else
            {
                // The general layout reads the same header positions as the SV layout, then also
                // checks for a sub-client group.
                Region1.GeneralNumWords    = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 0, 0);
                Region1.GeneralNumCounters = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 1, 0);
                ActiveCountCounterNumber   = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 2, 0);

                Region2.GeneralNumWords    = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 7, 0);
                Region2.GeneralNumCounters = lzgReader.ReadElementParameterAsInt(SectionName, "GeneralCounters", 8, 0);

                MaxNumClients = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 0, 0);

                Region1.ClientOffset     = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 5, 0);
                Region1.ClientNumWords   = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 6, 0);
                Region1.ClientNumCounters= lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 7, 0);

                Region2.ClientOffset     = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 12, 0);
                Region2.ClientNumWords   = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 13, 0);
                Region2.ClientNumCounters= lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters", 14, 0);

                // A ClientCounters2 record with no parameters means there is no sub-group: the
                // SubClient fields stay 0 and both sub-client loops below run zero times.
                if (lzgReader.GetRecordParametersCount(SectionName, "ClientCounters2") > 0)
                {
                    HasSubGroup = true;
                    SubMaxNumClients = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters2", 0, 0);

                    Region1.SubClientOffset       = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters2", 5, 0);
                    Region1.SubClientNumWords     = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters2", 6, 0);
                    Region1.SubClientNumCounters  = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters2", 7, 0);

                    Region2.SubClientOffset       = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters2", 12, 0);
                    Region2.SubClientNumWords     = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters2", 13, 0);
                    Region2.SubClientNumCounters  = lzgReader.ReadElementParameterAsInt(SectionName, "ClientCounters2", 14, 0);
                }
                // Records are consumed in this order: Region1 general, Region2 general, Region1
                // client, Region1 sub-client, Region2 client, Region2 sub-client. For counts 2, 1,
                // 3, 0, 1, 1 that gives C1-C2, C3, C4-C6, none, C7 and C8.
                var counterIndex = 1;

                for (var counterRunner = 0; counterRunner < Region1.GeneralNumCounters; counterRunner++)
                {
                    LzgProgramProtocolCounter counter;
                    counterIndex = LoadCounter(lzgReader, counterIndex, out counter);
                    Region1.Counters.Add(counter);
                }

                for (var counterRunner = 0; counterRunner < Region2.GeneralNumCounters; counterRunner++)
                {
                    LzgProgramProtocolCounter counter;
                    counterIndex = LoadCounter(lzgReader, counterIndex, out counter);
                    Region2.Counters.Add(counter);
                }

                // Region1's client and sub-client records both come before any of Region2's client
                // records.
                for (var counterRunner = 0; counterRunner < Region1.ClientNumCounters; counterRunner++)
                {
                    LzgProgramProtocolCounter counter;
                    counterIndex = LoadCounter(lzgReader, counterIndex, out counter);
                    Region1.ClientCounters.Add(counter);
                }

                for (var counterRunner = 0; counterRunner < Region1.SubClientNumCounters; counterRunner++)
                {
                    LzgProgramProtocolCounter counter;
                    counterIndex = LoadCounter(lzgReader, counterIndex, out counter);
                    Region1.SubClientCounters.Add(counter);
                }

                for (var counterRunner = 0; counterRunner < Region2.ClientNumCounters; counterRunner++)
                {
                    LzgProgramProtocolCounter counter;
                    counterIndex = LoadCounter(lzgReader, counterIndex, out counter);
                    Region2.ClientCounters.Add(counter);
                }

                for (var counterRunner = 0; counterRunner < Region2.SubClientNumCounters; counterRunner++)
                {
                    LzgProgramProtocolCounter counter;
                    counterIndex = LoadCounter(lzgReader, counterIndex, out counter);
                    Region2.SubClientCounters.Add(counter);
                }
            }
        }

        /// <summary>
        /// Reads record C{c_index} and returns c_index + 1 so callers can chain calls. It takes the
        /// offset from parameter 0, the type number from 1, the hex interface mask from 2, the
        /// Russian name from 10 and the English name from 11. First throws
        /// InvalidOperationException when no counter type has that number.
        /// </summary>
        private int LoadCounter(IETALReader lzgReader, int c_index, out LzgProgramProtocolCounter counter)
        {
            var counterTypeKey = 0;
            var maskStr = string.Empty;
            uint mask = 0;
            counter = new LzgProgramProtocolCounter();
            // Post-increment means that for c_index 4 the key is C4 and the method returns 5.
            counter.Key = $"C{c_index++}";
            counter.Name_Param.En = lzgReader.ReadElementParameterAsString(SectionName, counter.Key, 11, string.Empty);
            counter.Name_Param.Ru = lzgReader.ReadElementParameterAsString(SectionName, counter.Key, 10, string.Empty);
            counter.Offset = lzgReader.ReadElementParameterAsInt(SectionName, counter.Key, 0, 0);
            counterTypeKey = lzgReader.ReadElementParameterAsInt(SectionName, counter.Key, 1, 0);
            counter.Type = Owner.CounterTypes.First(t => t.Key == counterTypeKey);
            maskStr = lzgReader.ReadElementParameterAsString(SectionName, counter.Key, 2, string.Empty);
            // The mask text is parsed as base 16. Text that is not hex throws FormatException, and
            // a value above 32 bits throws OverflowException.
            mask = System.Convert.ToUInt32(maskStr, 16);
            // GetBytes yields four bytes in host byte order; on little-endian hosts BitArray index
            // n is bit n of the parsed value, so a mask of 5 sets indices 0 and 2.
            counter.InterfaceMask = new BitArray(System.BitConverter.GetBytes(mask));
            return c_index;
        }
        /// <summary>
        /// Does the same reads and index stepping as LoadCounter, and also reads additional
        /// diagnostics from parameter 3, the thread number from 8 and parse data info from 9.
        /// Parameters 4 to 7 are not read.
        /// </summary>
        private int LoadSvCounter(IETALReader lzgReader, int c_index, out LzgSvProtocolCounter counter)
        {
            int counterTypeKey = 0;
            string maskStr = string.Empty;
            uint mask = 0;
            counter = new LzgSvProtocolCounter();
            counter.Key = $"C{c_index++}";
            counter.Name_Param.En = lzgReader.ReadElementParameterAsString(SectionName, counter.Key, 11, string.Empty);
            counter.Name_Param.Ru = lzgReader.ReadElementParameterAsString(SectionName, counter.Key, 10, string.Empty);
            counter.Offset = lzgReader.ReadElementParameterAsInt(SectionName, counter.Key, 0, 0);
            counterTypeKey = lzgReader.ReadElementParameterAsInt(SectionName, counter.Key, 1, 0);
            counter.Type = Owner.CounterTypes.First(t => t.Key == counterTypeKey);
            maskStr = lzgReader.ReadElementParameterAsString(SectionName, counter.Key, 2, string.Empty);
            mask = System.Convert.ToUInt32(maskStr, 16);
            counter.InterfaceMask = new BitArray(System.BitConverter.GetBytes(mask));
            counter.AdditionalDiagnostics = lzgReader.ReadElementParameterAsInt(SectionName, counter.Key, 3, 0);
            counter.NumThread = lzgReader.ReadElementParameterAsInt(SectionName, counter.Key, 8, 0);
            counter.AdditionalParseDataInfo = lzgReader.ReadElementParameterAsInt(SectionName, counter.Key, 9, 0);
            return c_index;
        }
    }
}
