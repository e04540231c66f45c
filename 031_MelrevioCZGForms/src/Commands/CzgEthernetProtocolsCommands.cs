/*
 * Builds command objects that edit the Ethernet protocol list of the shared CzgConfig and keep
 * dependent settings in step with it. Each public method passes a localized caption and a lambda
 * to CreateCommand, and the method itself changes nothing; the edit happens only when that lambda
 * runs. The simple toggles set one flag on a protocol. The other commands also update dependent
 * state: the Ethernet interface service flag, the sync interface and the control mode source.
 * Adding an IEC 61850 protocol also makes sure an SNTP protocol exists and seeds four data sets
 * and fourteen report blocks into Iec61850Settings, and removing one clears those collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Command suite for Ethernet protocols. It reads and writes the shared CzgConfig, and every
    /// method returns an ICzgCommand made by CreateCommand.
    /// </summary>
    public class CzgEthernetProtocolsCommands : CzgCommandSuiteBase
    {
        /// <summary> Ind СИ Аварий </summary>
        private const int AlarmSignInd = 6;

        /// <summary> Ind СИ Неисправностей </summary>
        private const int WarningSignInd = 2;

        /// <summary> Index протокола Ethernet </summary>
        private const int EthernetProtocolInd = 0;

        /// <summary> Значение контрольной суммы конфигурации </summary>
        private const string Ethernet3CzgValue = "3";

        /// <summary>
        /// Формирует команду изменения состояния работы Ethernet протокола.
        /// </summary>
        /// <param name="ethernetProtocol">Ethernet протокол.</param>
        /// <param name="newValue">Новое состояние работы протокола.</param>
        /// <returns>Команда изменения состояния работы Ethernet протокола.</returns>
        public ICzgCommand ChangeEthernetProtocolEnabled_CreateCommand(CzgEthernetProtocol ethernetProtocol, bool newValue)
        {
            // Only the Enabled flag changes. Unlike the write-enable command, no interface or
            // other protocol is touched.
            return CreateCommand(Resources.CzgEthernetProtocolsCommands_ChangeEthernetProtocolEnabled_CreateCommand_Изменение_состояния_работы_Ethernet_протокола,
                                 () =>
                                     {
                                         // The protocol is captured by the closure, so the command
                                         // edits the same instance the caller passed in.
                                         ethernetProtocol.Enabled = newValue;
                                     });
        }

        /// <summary>
        /// Формирует команду изменения разрешения записи Ethernet протокола.
        /// </summary>
        /// <param name="ethernetProtocol">Ethernet протокол.</param>
        /// <param name="newValue">Новое разрешение записи протокола.</param>
        /// <returns>Команда изменения разрешения записи Ethernet протокола.</returns>
        public ICzgCommand ChangeEthernetProtocolWriteEnabled_CreateCommand(CzgEthernetProtocol ethernetProtocol, bool newValue)
        {
            // The write flag can feed the Ethernet interface's service flag, so this command may
            // change two objects.
            return CreateCommand(Resources.CzgEthernetProtocolsCommands_ChangeEthernetProtocolWriteEnabled_CreateCommand_Изменение_разрешения_записи_Ethernet_протокола,
                                 () =>
                                     {
                                         // This assignment must come before the Any below, so that
                                         // the recomputed service flag already counts this
                                         // protocol's new value.
                                         ethernetProtocol.WriteEnabled = newValue;
                                         // The service flag follows the protocols only in one
                                         // case: the configuration version is below the threshold
                                         // in the string, exactly one Ethernet interface is
                                         // enabled, and InterfaceList.Ethernet is not null. It
                                         // becomes true if any protocol allows writing. For
                                         // example, turning off the last write-enabled protocol
                                         // sets it to false, while turning on any one sets it to
                                         // true.
                                         if (CzgConfig.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.2" && CzgConfig.InterfaceList.Count(x => x.IsEthernet && x.Enable) == 1 &&
                                             CzgConfig.InterfaceList.Ethernet != null)
                                             CzgConfig.InterfaceList.Ethernet.ServiceEnable = CzgConfig.EthernetProtocols.Any(prot => prot.WriteEnabled);
                                     });
        }

        /// <summary>
        /// Формирует команду изменения разрешения программной синхронизации Ethernet протокола.
        /// </summary>
        /// <param name="ethernetProtocol">Ethernet протокол.</param>
        /// <param name="newValue">Новое разрешение программной синхронизации протокола.</param>
        /// <returns>Команда изменения разрешения программной синхронизации Ethernet протокола.</returns>
        public ICzgCommand ChangeEthernetProtocolProgramSyncEnabled_CreateCommand(CzgEthernetProtocol ethernetProtocol, bool newValue)
        {
            // Sets only ProgramSyncEnabled. Which protocol is the program-sync one is read
            // elsewhere, through EthernetProtocols.ProgramSyncProtocol.
            return CreateCommand(Resources.CzgEthernetProtocolsCommands_ChangeEthernetProtocolProgramSyncEnabled_CreateCommand_Изменение_разрешения_программной_синхронизации_Ethernet_протокола,
                                 () =>
                                 {
                                     // No sync interface is chosen here; that happens when one of
                                     // the sync parameters changes in the additional-parameter
                                     // command.
                                     ethernetProtocol.ProgramSyncEnabled = newValue;
                                 });
        }

        /// <summary>
        /// Создает команду на изменение дополнительного параметра Ethernet-протокола.
        /// </summary>
        /// <param name="additionalParameter">Дополнительный параметр протокола.</param>
        /// <param name="newValue">Новое значение параметра.</param>
        /// <returns>Команда на изменение дополнительного параметра Ethernet-протокола.</returns>
        public ICzgCommand ChangeEthernetProtocolAdditionalParameterValue_CreateCommand(CzgEthernetProtocolAdditionalParameter additionalParameter, object newValue)
        {
            // newValue is typed object because parameters hold values of different kinds. The two
            // follow-up rules below depend on which parameter it is.
            return CreateCommand(Resources.CzgEthernetProtocolsCommands_ChangeEthernetProtocolAdditionalParameterValue_CreateCommand_Изменение_значения_дополнительного_параметра_Ethernet_протокола, () =>
                {
                    // The value is stored first, and the lookup that follows reads
                    // additionalParameter.Value, so it sees the new value.
                    additionalParameter.Value = newValue;

                    // The sync interface is re-chosen only when the configuration version is at or
                    // above the threshold, the parameter belongs to the current program-sync
                    // protocol, and its name is one of the two listed.
                    if (CzgConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.1" &&
                        CzgConfig.EthernetProtocols.ProgramSyncProtocol == additionalParameter.Owner &&
                        (additionalParameter.Name.Equals("EthernetProtocols_PTP_17") ||
                        additionalParameter.Name.Equals("EthernetProtocols_61850_SV_IN_0")))
                    {
                        // The as-cast gives null for any other limit kind, and then the interface
                        // choice is skipped.
                        LzgLimitEnumWithValue limitEnum = additionalParameter.Limit as LzgLimitEnumWithValue;
                        // Without an enum limit there is no name-to-index table, so the sync
                        // interface stays as it was.
                        if (limitEnum != null)
                        {
                            // The chosen option is found by matching its Name against the stored
                            // value. A newValue that does not equal any option name leaves value
                            // null.
                            EnumWithValue value = limitEnum.Values.FirstOrDefault(enumWithValue => enumWithValue.Name.Equals(additionalParameter.Value));
                            // If no option matches, nothing else changes.
                            if (value != null)
                            {
                                // The option's Value string must be a decimal number, or int.Parse
                                // throws FormatException. For example, an option whose Value is
                                // "1" selects the second Ethernet interface.
                                var index = int.Parse(value.Value);
                                // The parsed number is a zero-based position in the list returned
                                // by GetEthernetInterfaces, so it must be less than that list's
                                // length.
                                CzgConfig.InterfaceList.SyncInterface = CzgConfig.InterfaceList.GetEthernetInterfaces()[index];
                            }
                        }
                    }

                    // If an IEC 61850 protocol's parameter with this name is switched off while
                    // control mode is NoTemporary, the mode falls back to Local. The bool cast
                    // runs only after the first three tests pass, so other parameters may carry
                    // values of other types.
                    if (additionalParameter.Owner.IsIec61850 && additionalParameter.Name.Equals("EthernetProtocols_61850_10") &&
                        CzgConfig.ControlModeSource.ControlMode == CzgControlSourceMode.NoTemporary && !(bool)newValue)
                    {
                        // This is the same fallback that RemoveEthernetProtocols applies when an
                        // IEC 61850 protocol is removed.
                        CzgConfig.ControlModeSource.ControlMode = CzgControlSourceMode.Local;
                    }
                });
        }

        /// <summary>
        /// Создает команду на добавление Ethernet-протокола.
        /// </summary>
        /// <param name="addingEthernetProtocol">Добавляемый протокол.</param>
        /// <returns>Команда на добавление Ethernet-протокола.</returns>
        public ICzgCommand AddEthernetProtocol_CreateCommand(CzgEthernetProtocol addingEthernetProtocol)
        {
            // The order inside the lambda matters. The index and the PTP Enabled flag are set
            // before the protocol is added. The SV input checksum is set after it is added. The
            // IEC 61850 seeding can undo the add when no SNTP protocol is available.
            return CreateCommand(Resources.CzgEthernetProtocolsCommands_AddEthernetProtocol_CreateCommand_Добавление_Ethernet_протокола,
                                 () =>
                                     {
                                         // Поиск свободного места в списке протоколов
                                         if (addingEthernetProtocol.IsModbusTCPClient)
                                         {
                                             // Only Modbus TCP client protocols share an index
                                             // space, so only their indices are collected.
                                             List<int> indexList = CzgConfig.EthernetProtocols.Where(ep => ep.IsModbusTCPClient).Select(ep => ep.Index).ToList();
                                             // Range is lazy, so this walks 1, 2, 3 and so on and
                                             // takes the first index not in use. With indices {1,
                                             // 2, 4} the result is 3; with no clients it is 1.
                                             addingEthernetProtocol.Index = Enumerable.Range(1, int.MaxValue).FirstOrDefault(ind => !indexList.Contains(ind));
                                         }

                                         // For PTP, Enabled is derived rather than taken from the
                                         // caller. It is true if the CPU block reports
                                         // HirshmannExists, or if any SV sensor block is an
                                         // LzgSensorSmv2 with IsSoftwareCompatibility set.
                                         if (addingEthernetProtocol.IsPTP)
                                             // ptp протокол включен, если процессорный модуль поддерживает ГИРШМАН или если есть хотя бы один модуль МГН поддерживающий совместимость с ПО корвета.
                                             addingEthernetProtocol.Enabled = (CzgConfig.BlockList.CpuBlock != null && CzgConfig.BlockList.CpuBlock.LzgBlock.HirshmannExists) || CzgConfig.BlockList.SVSensorBlocks.Any(x => x.LzgBlock is LzgSensorSmv2 && ((LzgSensorSmv2)x.LzgBlock).IsSoftwareCompatibility);

                                         // From this point the protocol is in the list, so the
                                         // SNTP check below does not count it. The failure branch
                                         // must remove it again.
                                         CzgConfig.EthernetProtocols.Add(addingEthernetProtocol);

                                         // For the SV input protocol, the first additional
                                         // parameter is set to the checksum value held in
                                         // Ethernet3CzgValue. This assumes the protocol has at
                                         // least one additional parameter.
                                         if (addingEthernetProtocol.Is61850_SV_IN)
                                         {
                                             // Контрольная сумма конфигурации для протокол МЭК 61850 - SV (PORT INPUT MU).
                                             addingEthernetProtocol.AdditionalParameters[EthernetProtocolInd].Value = Ethernet3CzgValue;
                                         }

                                         // Seeding happens only when Iec61850Settings exists. An
                                         // IEC 61850 protocol added without those settings gets no
                                         // data sets and no report blocks.
                                         if (addingEthernetProtocol.IsIec61850 && CzgConfig.Iec61850Settings != null)
                                         {
                                             // Для МЭК 61850 протокола требуется протокол SNTP.
                                             if (!CzgConfig.EthernetProtocols.Any(prt => prt.IsSntp))
                                             {
                                                 // If no SNTP protocol is configured, one is built
                                                 // from the first SNTP entry among the LZG program
                                                 // protocols.
                                                 LzgProgramProtocol sntp = CzgConfig.LZGConfig.ProgramProtocols.FirstOrDefault(lzgProgProtocol => lzgProgProtocol.IsSntp);
                                                 // When an SNTP template is found, the new SNTP
                                                 // protocol is added and the user is told. When none
                                                 // is found, the whole addition is rolled back.
                                                 if (sntp != null)
                                                 {
                                                     // The SNTP protocol goes through the normal
                                                     // constructor, so it does not get the Modbus index
                                                     // or PTP logic above.
                                                     CzgConfig.EthernetProtocols.Add(new CzgEthernetProtocol(sntp));
                                                     // This message appears only when SNTP was added
                                                     // automatically, not when one already existed.
                                                     Common.Common.ShowInfo(Resources.According61850SNTPWasAdded);
                                                 }
                                                 else
                                                 {
                                                     // Removing the just-added protocol leaves the list
                                                     // as it was before the command, apart from the index
                                                     // or Enabled values already written to the protocol
                                                     // object.
                                                     CzgConfig.EthernetProtocols.Remove(addingEthernetProtocol);
                                                     // After the error, the return below skips all data
                                                     // set and report seeding.
                                                     Common.Common.ShowError(Resources.ErrorAddingOfSNTP);
                                                     // This return exits only the lambda, so the command
                                                     // finishes with no IEC 61850 changes.
                                                     return;
                                                 }
                                             }

                                             // Создание наборов данных.
                                             IecDataSet[] datasets_ =
                                                 {
                                                     new IecDataSet(IecDataSetType.TEMPLATE) { Name = "Trip_protections_t", DataSetStructureType = 1 },
                                                     new IecDataSet(IecDataSetType.IMOS) { Name = "Measurements_t", DataSetStructureType = 1 },
                                                     new IecDataSet(IecDataSetType.TEMPLATE) { Name = "Alarm_Protections_t", DataSetStructureType = 1 },
                                                     new IecDataSet(IecDataSetType.TEMPLATE) { Name = "Auxiliary", DataSetStructureType = 1 },
                                                 };
                                             // The list positions are fixed by the array. Position
                                             // 0 holds the trip signals: external-signalization
                                             // items except the one at AlarmSignInd, then that
                                             // alarm item, or item 4 in terminal mode. Position 1
                                             // holds analog chains with Index below 32. Position 2
                                             // holds the warning-signalization items plus the item
                                             // at WarningSignInd. Position 3 holds the SSFs shown
                                             // in the ARM.
                                             List<IecDataSet> datasets = datasets_.ToList();
                                             // The data sets are added to the settings while still
                                             // empty. The settings hold the same objects, so the
                                             // members added below still appear there.
                                             datasets.ForEach(ds => CzgConfig.Iec61850Settings.DataSets.Add(ds));

                                             //  Набор ST_1/DS1 должен содержать СИ Пуск: I,I0,I2, ЗДЗ1, ЗДЗ2, ИО и быстрые дискретные сигналы
                                             CzgConfig.Matrix.ImosList.Where(imos => imos.ExternalSignalization && imos.Index != AlarmSignInd).
                                                 ToList().ForEach(imos => datasets[0].Add(imos));

                                             // и СИ Авария
                                             if (!CzgConfig.IsTerminalModeSupported())
                                                 datasets[0].Add(CzgConfig.Matrix.ImosList[AlarmSignInd]);
                                             else
                                                 datasets[0].Add(CzgConfig.Matrix.ImosList[4]);

                                             //  Набор ST_2/DS2 должен содержать СИ с предупредительной сигнализацией
                                             CzgConfig.Matrix.ImosList.Where(imos => imos.WarningSignalization).
                                                 ToList().ForEach(imos => datasets[2].Add(imos));
                                             //  и СИ Неисправность
                                             datasets[2].Add(CzgConfig.Matrix.ImosList[WarningSignInd]);

                                             //  Набор MX_1 и MX_2 должны содержать только аналоговые входа стойки (модули ИК*А, ИТ*А)
                                             CzgConfig.ChainList.Where(ch => ch.ChainGroup.ChainType == CzgChainType2.Analog && ch.Index < 32).
                                                 ToList().ForEach(inp => datasets[1].Add(inp));

                                             //  Набор SP_3_1 и SP_3_2 должны содержать только ССФ к которым разрешен доступ в АРМ ШУ.
                                             CzgConfig.LZGConfig.RegSSFList.Where(x => x.AllowDisplayInARM).
                                                 ToList().ForEach(ssf => datasets[3].Add(ssf));

                                             // Создание блоков сообщений.
                                             const ReportFields Fields_ = ReportFields.DAT_REF | ReportFields.STATUS_FLAGS |
                                                                          ReportFields.ENTR_ID | ReportFields.REPT_TM;
                                             // Every report block gets the same field mask and
                                             // transfer options, so changing these two constants
                                             // changes all fourteen blocks.
                                             const ReportTransferOptions TransferFlags_ = ReportTransferOptions.OptionalFields;
                                             // Fourteen blocks are created, in pairs per data set.
                                             // Data set 0 gets an unbuffered pair and a buffered
                                             // pair, and so do data sets 2 and 3. Data set 1 gets
                                             // only a periodic pair. All blocks use a 2-second
                                             // transfer period, 250 ms buffering time and
                                             // configuration version 1.
                                             ReportBlock[] reports_ =
                                                 {
                                                     new ReportBlock
                                                         {
                                                             // The name prefix matches the report type: urcb for
                                                             // unbuffered or periodic blocks, brcb for buffered
                                                             // blocks. The middle part and the trailing _1 or _2
                                                             // tell apart the data set and the two blocks of a
                                                             // pair.
                                                             Name = "urcbST01_1",
                                                             ReportType = ReportType.UNBUFFERED,
                                                             DataSet = datasets[0],
                                                             DataSetName = datasets[0].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "urcbST01_2",
                                                             ReportType = ReportType.UNBUFFERED,
                                                             DataSet = datasets[0],
                                                             DataSetName = datasets[0].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "urcbMX01_1",
                                                             ReportType = ReportType.PERIODIC,
                                                             DataSet = datasets[1],
                                                             DataSetName = datasets[1].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "urcbMX01_2",
                                                             ReportType = ReportType.PERIODIC,
                                                             DataSet = datasets[1],
                                                             DataSetName = datasets[1].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "urcbST02_1",
                                                             ReportType = ReportType.UNBUFFERED,
                                                             DataSet = datasets[2],
                                                             DataSetName = datasets[2].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "urcbST02_2",
                                                             ReportType = ReportType.UNBUFFERED,
                                                             DataSet = datasets[2],
                                                             DataSetName = datasets[2].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "urcbST03_1",
                                                             ReportType = ReportType.UNBUFFERED,
                                                             DataSet = datasets[3],
                                                             DataSetName = datasets[3].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "urcbST03_2",
                                                             ReportType = ReportType.UNBUFFERED,
                                                             DataSet = datasets[3],
                                                             DataSetName = datasets[3].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "brcbST01_1",
                                                             ReportType = ReportType.BUFFERED,
                                                             DataSet = datasets[0],
                                                             DataSetName = datasets[0].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "brcbST01_2",
                                                             ReportType = ReportType.BUFFERED,
                                                             DataSet = datasets[0],
                                                             DataSetName = datasets[0].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "brcbST02_1",
                                                             ReportType = ReportType.BUFFERED,
                                                             DataSet = datasets[2],
                                                             DataSetName = datasets[2].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "brcbST02_2",
                                                             ReportType = ReportType.BUFFERED,
                                                             DataSet = datasets[2],
                                                             DataSetName = datasets[2].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "brcbST03_1",
                                                             ReportType = ReportType.BUFFERED,
                                                             DataSet = datasets[3],
                                                             DataSetName = datasets[3].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         },
                                                     new ReportBlock
                                                         {
                                                             Name = "brcbST03_2",
                                                             ReportType = ReportType.BUFFERED,
                                                             DataSet = datasets[3],
                                                             DataSetName = datasets[3].Name,
                                                             TransferPeriod = new TimeSpan(0, 0, 0, 2),
                                                             DataBufferingTime = new TimeSpan(0,0,0,0,250),
                                                             ReportConfigurationVersion = 1,
                                                             Fields = Fields_,
                                                             TransferOptions = TransferFlags_
                                                         }
                                                 };
                                             // The blocks are appended to any that are already
                                             // there. Each one refers to a data set object held in
                                             // Iec61850Settings.DataSets.
                                             reports_.ToList().ForEach(rp => CzgConfig.Iec61850Settings.ReportBlocks.Add(rp));
                                         }
                                     });
        }

        /// <summary>
        /// Формирует команду на удаление Ethernet-портов.
        /// </summary>
        /// <param name="removingProtocols">Удаляемые протоколы.</param>
        /// <returns>Команда на удаление Ethernet- портов.</returns>
        public ICzgCommand RemoveEthernetProtocols(IEnumerable<CzgEthernetProtocol> removingProtocols)
        {
            // The sequence is copied when the command is created, not when it runs. A lazy query
            // or a live collection is therefore read once, and later changes to the source do not
            // affect which protocols are removed.
            CzgEthernetProtocol[] removingProtocolsBuffer = removingProtocols.ToArray();
            // Removal is a single command for any number of protocols. An empty sequence gives a
            // command that changes nothing.
            return CreateCommand(Resources.CzgEthernetProtocolsCommands_RemoveEthernetProtocols_Удаление_Ethernet_порта,
                                 () =>
                                     {
                                         // Each protocol is handled in turn, so the IEC 61850
                                         // cleanup below runs once for every IEC 61850 protocol in
                                         // the buffer.
                                         foreach (CzgEthernetProtocol protocol in removingProtocolsBuffer)
                                         {
                                             // Removing a protocol that is not in the list has no
                                             // effect on the list, but the IEC 61850 cleanup still
                                             // runs for it.
                                             CzgConfig.EthernetProtocols.Remove(protocol);
                                             // Cleanup depends only on the removed protocol's type
                                             // and on the settings existing. It does not check
                                             // whether another IEC 61850 protocol remains.
                                             if (protocol.IsIec61850 && CzgConfig.Iec61850Settings != null)
                                             {
                                                 // Every data set is cleared, including members added
                                                 // after seeding. Any SNTP protocol added with the
                                                 // IEC 61850 protocol stays in the list.
                                                 CzgConfig.Iec61850Settings.DataSets.Clear();
                                                 // The report blocks are cleared together with the
                                                 // data sets, so no block is left pointing to a data
                                                 // set that has been removed.
                                                 CzgConfig.Iec61850Settings.ReportBlocks.Clear();
                                                 // This is the same NoTemporary-to-Local fallback
                                                 // used when the IEC 61850 parameter is switched off.
                                                 if (CzgConfig.ControlModeSource.ControlMode == CzgControlSourceMode.NoTemporary)
                                                     CzgConfig.ControlModeSource.ControlMode = CzgControlSourceMode.Local;
                                             }
                                         }

                                     });
        }
    }
}
