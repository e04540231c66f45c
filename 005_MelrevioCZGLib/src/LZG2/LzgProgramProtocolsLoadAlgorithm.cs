namespace Melrevio.CZGLib.LZG2
{
    using System.Linq;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.LZG;

    /// <summary>
    /// Алгоритм загрузки секций типа ProgramProtocols.*
    /// </summary>
    public class LzgProgramProtocolsLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        #region ILZGComponentLoadAlgorithm Members

        /// <summary>
        /// Загружает параметры де-факто
        /// </summary>
        /// <param name="lzgReader">загрузчик</param>
        /// <param name="component">технологическая секция</param>
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            // The cast expects the component passed in to be a LzgProgramProtocolsList.
            this.Load(lzgReader, (LzgProgramProtocolsList)component);
        }

        #endregion

        protected virtual void Load(IETALReader lzgReader, LzgProgramProtocolsList programProtocols)
        {
            // Counter types are loaded before any protocol is read.
            programProtocols.CounterTypes.Load(lzgReader);

            int numRecords = lzgReader.GetElementsCount(programProtocols.ComponentName);
            for (int intRecordNumber = 0; intRecordNumber < numRecords; intRecordNumber++)
            {
                // Reader elements are 1-based, so list position 0 reads element 1.
                int recordNumber = intRecordNumber + 1;
                var programProtocol = new LzgProgramProtocol();
                // The protocol is appended before its fields are filled, so a later read that
                // fails leaves a partly filled entry in the list.
                programProtocols.Add(programProtocol);

                // The same parameter 0 is read three times, giving identical Name and Name_Display
                // texts in Ru, En and Es.
                programProtocol.Name_Param.Ru = programProtocol.Name_Display_Param.Ru = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, 0);
                programProtocol.Name_Param.En = programProtocol.Name_Display_Param.En = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, 0);
                programProtocol.Name_Param.Es = programProtocol.Name_Display_Param.Es = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, 0);

                programProtocol.IsAutomaticAdditions = lzgReader.ReadElementParameterAsBool(programProtocols.ComponentName, recordNumber, 1);
                programProtocol.ProtocolStatusEnabledDisabled = lzgReader.ReadElementParameterAsBool(programProtocols.ComponentName, recordNumber, 2);

                var countersSection1 = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, 3, string.Empty);
                // A counter section reference is skipped when it is empty, when it is "r", or when
                // the reader has no section by that name. The same test guards parameter 4, every
                // counter listed from it, and parameter 5.
                if (!string.IsNullOrEmpty(countersSection1) && countersSection1 != "r" && lzgReader.SectionExists(countersSection1))
                {
                    programProtocol.Counters1 = new LzgProgramProtocolCounters(programProtocols, countersSection1, programProtocol);
                    programProtocol.Counters1.Load(lzgReader);
                }

                var countersSection2 = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, 4, string.Empty);
                if (!string.IsNullOrEmpty(countersSection2) && countersSection2 != "r" && lzgReader.SectionExists(countersSection2))
                {
                    if (programProtocols.Owner.LZGVersion >= new CZGVersion("4.1.0.9"))
                    {
                        IETALSectionReader counterSectionReader = lzgReader.Section(countersSection2);
                        // Elements are numbered from 1. An index section with zero elements adds
                        // no counters.
                        foreach (IETALElementReader counterElement in
                            Enumerable.Range(1, counterSectionReader.GetElementsCount())
                                .Select(index => counterSectionReader.Element(index)))
                        {
                            var counterName = counterElement.Parameter(0).AsString();
                            if (!string.IsNullOrEmpty(counterName) && counterName != "r" && lzgReader.SectionExists(counterName))
                            {
                                var counter = new LzgProgramProtocolCounters(programProtocols, counterName, programProtocol);
                                counter.Load(lzgReader);
                                programProtocol.CountersList.Add(counter);
                            }
                        }
                    }
                    else
                    {
                        programProtocol.Counters2 = new LzgProgramProtocolCounters(programProtocols, countersSection2, programProtocol);
                        programProtocol.Counters2.Load(lzgReader);
                    }
                }

                if (programProtocols.Owner.LZGVersion >= new CZGVersion("4.1.0.6"))
                {
                    var ctlModelSection = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, 5, string.Empty);
                    if (!string.IsNullOrEmpty(ctlModelSection) && ctlModelSection != "r" && lzgReader.SectionExists(ctlModelSection))
                    {
                        // Only the exact name "CtlModelMb" selects the Mb control-model list. Any
                        // other existing section name selects CtlModelList.
                        if(ctlModelSection == "CtlModelMb")
                            programProtocol.ControlModelMbSection = programProtocols.Owner.CtlModelMbList;
                        else
                            programProtocol.ControlModelSection = programProtocols.Owner.CtlModelList;
                        programProtocol.CanControlSwitch = true;
                    }
                    else
                    {
                        programProtocol.CanControlSwitch = false;
                    }
                }

                const int NEXT_PARAMETER = 7;
                var recordIndex = NEXT_PARAMETER;
                // The tail starts at parameter 7. With InterfaceCount 2, the interface codes are
                // at 8 and 9, the additional parameter count is at 10, and the additional
                // parameters start at 11.
                programProtocol.InterfaceCount = lzgReader.ReadElementParameterAsInt(programProtocols.ComponentName, recordNumber, recordIndex, 0);
                recordIndex++;
           
                for (int i = 0; i < programProtocol.InterfaceCount; i++)
                {
                    programProtocol.AddInterface(lzgReader.ReadElementParameterAsInt(programProtocols.ComponentName, recordNumber, recordIndex, 0));
                    recordIndex++;
                }

                var numberOfAdditionalParameters = lzgReader.ReadElementParameterAsInt(programProtocols.ComponentName, recordNumber, recordIndex, 0);
                recordIndex++;
                for (int i = 0; i < numberOfAdditionalParameters; i++)
                {
                    var additionalParameter = new LzgProgramProtocolAdditionalParameter();
                    if (programProtocols.Owner.LZGVersion >= new CZGVersion("4.0.3.0"))
                    {
                        additionalParameter.Name = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, recordIndex++, string.Empty);
                        foreach (var x in programProtocols.Owner.LimitsList.Where(limit => limit.Name.Equals(additionalParameter.Name)))
                        {
                            additionalParameter.LzgLimit = x;
                        }
                    }
                    else
                    {
                        if (programProtocols.Owner.LZGVersion >= new CZGVersion("4.0.2.0") && programProtocol.IsModbusTcp)
                        {
                            additionalParameter.Name = string.Format("EthernetProtocols_ModbusTCP_{0}", i);
                            additionalParameter.LzgLimit = programProtocols.Owner.LimitsList.LastOrDefault(limit => limit.Name.Equals(additionalParameter.Name));
                        }
                        else if (programProtocols.Owner.LZGVersion >= new CZGVersion("4.0.2.0") && programProtocol.IsIec104)
                        {
                            additionalParameter.Name = string.Format("EthernetProtocols_60870-5-104_{0}", i);
                            additionalParameter.LzgLimit = programProtocols.Owner.LimitsList.LastOrDefault(limit => limit.Name.Equals(additionalParameter.Name));
                        }
                        else if (programProtocols.Owner.LZGVersion >= new CZGVersion("4.0.2.0") && programProtocol.IsIec61850)
                        {
                            additionalParameter.Name = string.Format("EthernetProtocols_61850_{0}", i);
                            additionalParameter.LzgLimit = programProtocols.Owner.LimitsList.LastOrDefault(limit => limit.Name.Equals(additionalParameter.Name));
                        }
                        else if (programProtocols.Owner.LZGVersion >= new CZGVersion("4.0.2.0") && programProtocol.IsSntp)
                        {
                            additionalParameter.Name = string.Format("EthernetProtocols_SNTP_{0}", i);
                            additionalParameter.LzgLimit = programProtocols.Owner.LimitsList.LastOrDefault(limit => limit.Name.Equals(additionalParameter.Name));
                        }
                        else
                        {
                            // The remaining case takes two positions, Ru then En. So an additional
                            // parameter may occupy one, zero or two positions depending on the
                            // version and protocol type.
                            additionalParameter.Name_Param.Ru = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, recordIndex++, string.Empty);
                            additionalParameter.Name_Param.En = lzgReader.ReadElementParameterAsString(programProtocols.ComponentName, recordNumber, recordIndex++, string.Empty);
                        }
                    }
                    programProtocol.AddAdditionalParameter(additionalParameter);
                }
            }
        }
    }
}
