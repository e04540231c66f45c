/*
 * Writes an IEC 104 client server list into the ETAL document in two passes. For each server it
 * first writes seventeen numbered parameters into the component's own section under a 1-based key.
 * It then writes a separate component part that lists that server's signals, each with a bitmask
 * of its flags. After all servers are done, it writes one shared CpLogicIec104ProtocolServerSignal
 * section that links IMOS entries and slow logic inputs to each signal or flag, using a single
 * running key across all servers. The CP_LOGIC pass is skipped when no CzgConfig2 owner is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    internal class CzgIec104ClientServerSaveAlgorithm_4_5_1_2 : CZG.CzgComponentSaveAlgorithm<CzgIec104ClientServerList>
    {
        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, CzgIec104ClientServerList czgComponent)
        {
            // A null list, or one that has no Owner, produces no output at all.
            if (czgComponent?.Owner == null) return;
            Save(componentWriter.DocumentWriter, czgComponent);
        }

        protected void Save(ETAL.IETALWriter saver, CzgIec104ClientServerList czgComponent)
        {
            string sectionName = czgComponent.ComponentName;

            // The key numbers servers from 1 and is also the suffix of each server's signal part,
            // so the first server's signals go to Iec104SignalServer_1.
            int key = 1;

            foreach (var czgIec104ClientServer in czgComponent)
            {
                // Описание клиента
                saver.WriteElementParameter(sectionName, key, 0, czgIec104ClientServer.Name_Param.Ru);
                saver.WriteElementParameter(sectionName, key, 1, czgIec104ClientServer.Name_Param.En);
                // The name is also registered in the resource table under parameter 0, alongside
                // the Russian and English texts written as parameters 0 and 1.
                saver.WriteElementNamedParameterToResource(sectionName, key, 0, czgIec104ClientServer.Name_Param);

                // Основные параметры
                saver.WriteElementParameter(sectionName, key, 2, czgIec104ClientServer.ServerProperties.IpAddressServer);
                saver.WriteElementParameter(sectionName, key, 3, czgIec104ClientServer.ServerProperties.PortServer);
                saver.WriteElementParameter(sectionName, key, 4, czgIec104ClientServer.ServerProperties.ASDUAddress);

                // Параметры обмена по протоколу 
                saver.WriteElementParameter(sectionName, key, 5, czgIec104ClientServer.SurveyParameters.SurveyParameters ? 1 : 0);
                saver.WriteElementParameter(sectionName, key, 6, czgIec104ClientServer.SurveyParameters.SurveyPeriod);

                // Дополнительные параметры
                saver.WriteElementParameter(sectionName, key, 7, czgIec104ClientServer.AdditionalParameters.AddrsASDUSize);
                saver.WriteElementParameter(sectionName, key, 8, czgIec104ClientServer.AdditionalParameters.FieldSize);
                saver.WriteElementParameter(sectionName, key, 9, czgIec104ClientServer.AdditionalParameters.AddrObjectInfoSize);
                saver.WriteElementParameter(sectionName, key, 10, czgIec104ClientServer.AdditionalParameters.APDUNoAcceptMaxCount);
                saver.WriteElementParameter(sectionName, key, 11, czgIec104ClientServer.AdditionalParameters.DispatchACKUponReceiptAPDU);
                saver.WriteElementParameter(sectionName, key, 12, czgIec104ClientServer.AdditionalParameters.TimeOutEstablishedConnected);
                saver.WriteElementParameter(sectionName, key, 13, czgIec104ClientServer.AdditionalParameters.TimeOutOnSenderOrTestingAPDU);
                saver.WriteElementParameter(sectionName, key, 14, czgIec104ClientServer.AdditionalParameters.TimeoutOnAcknowledgementIfNoDataMessagePresent);
                saver.WriteElementParameter(sectionName, key, 15, czgIec104ClientServer.AdditionalParameters.TimeoutForSendingTestBlocksInCaseOfLongIdleTime);
                // Parameter 16 is the last per-server value. The post-increment in the following
                // SaveSignals call passes the current key and only then advances it for the next
                // server.
                saver.WriteElementParameter(sectionName, key, 16, czgIec104ClientServer.AdditionalParameters.FlagOfInvalidity);

                // Сигналы
                SaveSignals(saver, czgIec104ClientServer, key++);
            }

            //Сигналы CP_LOGIC
            try
            {
                // CP_LOGIC rows are written only after every server's own parameters. Any
                // exception is printed to the console and rethrown, so the save still fails.
                SaveCpSignals(saver, czgComponent);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Writes one row per signal into a new part named after the server's key. The row index
        /// starts at 1 and advances only on the last write, so parameters 0 to 3 share one row.
        /// </summary>
        protected virtual void SaveSignals(ETAL.IETALWriter saver, CzgIec104ClientServer server, int index)
        {
            var sIndex = 1;
            var serverSignalsList = "Iec104SignalServer" + $"_{index}";

            saver.NewComponentPart(serverSignalsList, "Iec104ServerSignals");
            saver.SetComponentType(serverSignalsList, "Iec104ProtocolServerSignal");

            try
            {
                foreach (var signal in server.SignalsItems)
                {
                    saver.WriteElementParameter(serverSignalsList, sIndex, 0, signal.SignalName);
                    saver.WriteElementParameter(serverSignalsList, sIndex, 1, signal.AddressSignal);
                    saver.WriteElementParameter(serverSignalsList, sIndex, 2, (int)signal.TypeSignal);

                    // Packs the flags into a bitmask with bit i set when flag i is on. For
                    // example, flags 0 and 2 set give 1 + 4 = 5, which the mask constructor of
                    // ProtocolIec104SignalServer decodes back into the same flags.
                    var f = 0;
                    for (int i = 0; i < signal.Flags.Count; i++)
                        if (signal.Flags[i].Flag)
                            f += 1 << i;
                    saver.WriteElementParameter(serverSignalsList, sIndex++, 3, f);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void SaveCpSignals(ETAL.IETALWriter saver, CzgIec104ClientServerList servers)
        {
            var config2 = OwnerHelper.GetOwner<CzgConfig2>(servers);
            if (config2 == null) return;

            // The key is not reset per server, so the rows of later servers continue the numbering
            // of earlier ones.
            var parametrs = new SaveCpLogicIec104Params
            {
                Key = 1
            };

            foreach (var czgIec104ClientServer in servers)
            {
                // Candidate IMOS entries are IEC 104 client discrete signals whose group number
                // begins with the server's group number and that at least one slow logic input
                // uses. They are consumed in list order through indexSignal.
                var imosForServer = config2.Matrix.ImosList.Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.Iec104ClientSignal
                                                                       && x.GroupNumber.StartsWith(czgIec104ClientServer.GroupNumber)
                                                                       && config2.SlowLogicInputs.Any(sl => ReferenceEquals(sl.Imos, x))).ToList();

                var indexSignal = 0;
                // The connection signal is placed first, so signals.IndexOf gives 0 for it and i +
                // 1 for the i-th item of SignalsItems. That number is written as parameter 3.
                var signals = new List<ProtocolIec104SignalServer>
                {
                    czgIec104ClientServer.ServerConnectionSignal
                };
                signals.AddRange(czgIec104ClientServer.SignalsItems);

                foreach (var protocolIec104SignalServer in signals)
                {
                    // Once every candidate IMOS entry has been assigned, the remaining signals of
                    // this server are not examined.
                    if (indexSignal >= imosForServer.Count)
                        break;

                    // This uses the same format as FullNameSignal. If no input matches and no flag
                    // is set, the signal is skipped without consuming an IMOS entry.
                    var imosNameConnectionSignal = $"{czgIec104ClientServer.Name}: {protocolIec104SignalServer.SignalName}: {protocolIec104SignalServer.ValueSignal}";
                    var slowLogicInputItem = config2.SlowLogicInputs.FirstOrDefault(x => x.Imos?.Name.Equals(imosNameConnectionSignal) ?? false);

                    if (slowLogicInputItem == null && !protocolIec104SignalServer.Flags.Any(x => x.Flag))
                        continue;

                    parametrs.ProtocolIec104SignalServer = czgIec104ClientServer;

                    var flags = protocolIec104SignalServer.Flags.Where(x => x.Flag);

                    if (slowLogicInputItem != null)
                    {
                        parametrs.Imos = imosForServer[indexSignal];
                        parametrs.InputSlowLogic = slowLogicInputItem;
                        // Flag index 0 marks the signal value itself rather than one of its flags.
                        parametrs.FlagIndex = 0;
                        WriteElementParamCpLogic(saver, signals.IndexOf(protocolIec104SignalServer), parametrs, config2);
                        parametrs.Key++;
                        indexSignal++;
                    }

                    foreach (var flagBoolSignal in flags)
                    {
                        if (indexSignal >= imosForServer.Count)
                            break;

                        // The flag's input is found by taking the current IMOS name and replacing
                        // its value suffix (SPI or VAL text) with the flag name.
                        slowLogicInputItem = config2.SlowLogicInputs.FirstOrDefault(x => x.Imos?.Name.Equals
                            (imosForServer[indexSignal].Name.Replace(protocolIec104SignalServer.ValueSignal, flagBoolSignal.NameFlag)) ?? false);

                        // When no input matches, the IMOS entry is not consumed, and the next set
                        // flag is tried against the same entry.
                        if (!imosForServer.Any(x => x.Name.Equals(imosForServer[indexSignal].Name)) || slowLogicInputItem == null)
                            continue;

                        parametrs.InputSlowLogic = slowLogicInputItem;
                        parametrs.Imos = imosForServer[indexSignal];
                        // This is the 1-based position of the flag name among the server's
                        // dictionary values, so the first name yields 1 and a name absent from the
                        // dictionary yields 0.
                        parametrs.FlagIndex = czgIec104ClientServer.CombobxDictionary.Values.ToList().IndexOf(flagBoolSignal.NameFlag) + 1;

                        WriteElementParamCpLogic(saver, signals.IndexOf(protocolIec104SignalServer), parametrs, config2);
                        parametrs.Key++;
                        indexSignal++;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one CpLogic row containing the IMOS names, the server's Index plus one, the
        /// signal position, the flag index, the slow logic signal type as a byte, and the input's
        /// 1-based position among inputs of the same type.
        /// </summary>
        private void WriteElementParamCpLogic(ETAL.IETALWriter saver, int indexSignal, SaveCpLogicIec104Params parametrs, CzgConfig2 config2)
        {
            saver.WriteElementParameter(parametrs.SectionName, parametrs.Key, 0, parametrs.Imos.Name_Param.Ru);
            saver.WriteElementParameter(parametrs.SectionName, parametrs.Key, 1, parametrs.Imos.Name_Param.En);
            saver.WriteElementParameter(parametrs.SectionName, parametrs.Key, 2, parametrs.ProtocolIec104SignalServer.Index + 1);
            saver.WriteElementParameter(parametrs.SectionName, parametrs.Key, 3, indexSignal);
            saver.WriteElementParameter(parametrs.SectionName, parametrs.Key, 4, parametrs.FlagIndex);
            saver.WriteElementParameter(parametrs.SectionName, parametrs.Key, 5, (byte)parametrs.InputSlowLogic.SignalType);
            // For example, with inputs of types A, B, A in that order, the third input is the
            // second of type A and gets 2.
            saver.WriteElementParameter(parametrs.SectionName, parametrs.Key, 6, config2.SlowLogicInputs
                .Where(x => x.SignalType.Equals(parametrs.InputSlowLogic.SignalType))
                .ToList().IndexOf(parametrs.InputSlowLogic) + 1);
        }

        #region Nested type: SaveCpLogicIec104Params

        /// <summary>
        /// A mutable cursor reused for every row of SaveCpSignals. Imos, InputSlowLogic and
        /// FlagIndex are reassigned before each write, while Key only grows.
        /// </summary>
        private class SaveCpLogicIec104Params
        {
            public string SectionName => "CpLogicIec104ProtocolServerSignal";

            public int Key { get; set; }

            public CzgImos2 Imos { get; set; }

            public CzgIec104ClientServer ProtocolIec104SignalServer { get; set; }

            public CzgSlowLogicInputItem InputSlowLogic { get; set; }

            public int FlagIndex { get; set; }
        }

        #endregion
    }
}
