/*
 * Checks the outgoing GOOSE part of an IEC 61850 setup and adds warnings and errors to the
 * verification result. It runs only for a CzgConfig2 that has IEC 61850 settings and an enabled
 * IEC 61850 Ethernet protocol. Checks that span all packets run first: unknown data set names,
 * report blocks without a data set, and non-standard MAC addresses. A loop then checks each
 * packet's names, IDs and VLAN settings. If the protocol's EnableOutputGoose parameter is on, a
 * second loop checks that each packet's data set exists, is not empty and fits the size limit
 * computed by GetDataSetSize.
 */
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class Iec61850OutGooseVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // Any other configuration type, or a missing Iec61850Settings, ends the check with no
            // messages.
            if (!(czgConfig is CzgConfig2 config) || config.Iec61850Settings == null) return;

            OutGooseSettings outGooseSettings = config.Iec61850Settings.OutGooseSettings;
            // An empty PacketSettingsList gives a null first element and returns here, as does a
            // null first packet.
            if (outGooseSettings == null || !outGooseSettings.PacketSettingsList.FirstOrDefault().IsNotNull()) return;

            // Only the first Ethernet protocol flagged IsIec61850 is used, and it must also be
            // enabled.
            CzgEthernetProtocol protocol = config.EthernetProtocols.FirstOrDefault(p => p.IsIec61850);
            if (protocol == null || !protocol.Enabled) return;

            Iec61850AdditionalParameters ipp = Iec61850AdditionalParameters.From(protocol);
            // The value is read here but only tested after the per-packet loop, where it decides
            // whether the data-set content checks run.
            object value = ipp.EnableOutputGoose.Value;

            // Set by a serious per-packet problem and tested at the end of each pass, so packets
            // after the first failing one are not checked; reset before the second loop.
            bool critical = false;

            //Набор данных для исходящего GOOSE должен быть задан
            var outGoosePacketSettingsListWithEmptyDataSetName = outGooseSettings
                .PacketSettingsList
                .Where(x => x.DataSetName.NotIn(config.Iec61850Settings.DataSets
                    .Select(x1 => x1.Name)))
                .ToList();

            // Packets whose DataSetName matches no entry in DataSets give a single warning in
            // total; a non-empty list also turns off the data-set content checks further down.
            if (outGoosePacketSettingsListWithEmptyDataSetName.Any())
                verificationResult.AddWarningMessage(Resources.Iec61850OutGooseVerificationRule_OutGooseDataSetNameIsEmpty);

            //Набор данных для GOOSE отчета должен быть задан
            var reportBlocksWithEmptyDataSetName = config.Iec61850Settings.ReportBlocks
                .Where(x => x.DataSetName.IsEmpty())
                .ToList();

            // One warning covers any number of report blocks with an empty DataSetName.
            if (reportBlocksWithEmptyDataSetName.Any())
                verificationResult.AddWarningMessage(Resources.Iec61850OutGooseVerificationRule_ReportBlockDataSetNameIsEmpty);

            // Packets that fail CheckStartsWithForStandardMacAddress are collected so one warning
            // can name all of them by Title through GetJoinString.
            var outGoosePacketWithMacAddressIsNotStandard = outGooseSettings
                .PacketSettingsList
                .Where(x => !x.CheckStartsWithForStandardMacAddress())
                .ToList();

            if (outGoosePacketWithMacAddressIsNotStandard.Any())
            {
                verificationResult.AddWarningMessage(string.Format(Resources.OutGooseVerificationRule_MacAddressStandardValidation, GetJoinString(outGoosePacketWithMacAddressIsNotStandard.Select(p => p.Title).ToList())));
            }

            foreach (var setting in outGooseSettings.PacketSettingsList)
            {
                //проверка на имя набора данных
                var gooseDataSetName = setting.DataSetName;

                // An invalid GOOSE ID only adds a warning and does not set critical, so the loop
                // goes on.
                bool isIdValid = Iec61850Helper.GooseIdIsValid(setting.GooseId, czgConfig);
                if (!isIdValid)
                {
                    verificationResult.AddWarningMessage(Resources.IncorrectSymbolsInGooseIdName);
                }

                // A data set used both by this packet and by a report block is flagged; every
                // matched block has the same DataSetName, so Distinct leaves a single name for the
                // message.
                var reportBlockCodes = config.Iec61850Settings.ReportBlocks
                    .Where(t => t.DataSetName == gooseDataSetName)
                    .ToList();

                if (reportBlockCodes.Any())
                {
                    verificationResult.AddWarningMessage(string.Format(Resources.Iec61850OutGooseVerificationRule_ReportBlock_DataSet, string.Join(",", reportBlockCodes.Select(a => a.DataSetName).Distinct())));
                    critical = true;
                }

                if (setting.ApplicationId.In(outGooseSettings.PacketSettingsList
                    .Where(x => x != setting)
                    .Select(x => x.ApplicationId)) && config.VerCore >= "7.1.0.6")
                {
                    verificationResult.AddErrorMessage(Resources.Iec61850OutGooseSettingsViewModel_ApplicationId_Notunique);
                    critical = true;
                }

                var s = setting.ControlBlockName;

                // The same uniqueness check, applied to ControlBlockName held in s.
                if (s.In(outGooseSettings.PacketSettingsList
                    .Where(x => x != setting)
                    .Select(x => x.ControlBlockName)) && config.VerCore >= "7.1.0.6")
                {
                    verificationResult.AddErrorMessage(Resources.Iec61850OutGooseSettingsViewModel_ControlBlock_NotUnique);
                    critical = true;
                }

                string resultMessage = "";

                // The control block name is checked with the Russian-letter and digit permissions
                // from Iec61850GooseOutParams2; the GOOSE ID below uses Iec61850GooseOutParams4.
                // IsValidName's out message is added as the error text.
                if (!Iec61850Helper.IsValidName(s, config.LZGConfig.LimitsList.Iec61850GooseOutParams2.AllowUseRusChars,
                        config.LZGConfig.LimitsList.Iec61850GooseOutParams2.AllowUseDigits,
                        Resources.GoosePacketSettingsViewModel_Контрольный_блок, out resultMessage))
                {
                    verificationResult.AddErrorMessage(resultMessage);
                    critical = true;
                }

                string gooseId = setting.GooseId;

                if (!Iec61850Helper.IsValidName(gooseId, config.LZGConfig.LimitsList.Iec61850GooseOutParams4.AllowUseRusChars,
                        config.LZGConfig.LimitsList.Iec61850GooseOutParams4.AllowUseDigits,
                        Resources.GoosePacketSettingsViewModel_Идентификатор_GOOSE, out resultMessage))
                {
                    verificationResult.AddErrorMessage(resultMessage);
                    critical = true;
                }

                // The bounds are inclusive: VLAN ID 2..4094 and priority 0..7, so an ID of 1 or
                // 4095 gives an error. These errors do not set critical.
                if (setting.VLanEnabled)
                {
                    if (setting.VLanID < 2 ||
                        setting.VLanID > 4094)
                    {
                        verificationResult.AddErrorMessage(string.Format(
                            Resources.Iec61850OutGooseVerificationRule_VLANValueMustBeInRange,
                            setting.Title, 2, 4094));
                    }

                    if (setting.VLanPriority < 0 || setting.VLanPriority > 7)
                    {
                        verificationResult.AddErrorMessage(string.Format(
                            Resources.Iec61850OutGooseVerificationRule_priorityVLANValueMustBeInRange,
                            setting.Title,
                            0, 7));
                    }
                }

                if (critical) break;
            }

            // A bool false, or a string other than "1", stops here; true, "1", null or any other
            // type goes on to the content checks.
            if (value is bool b && b == false) return;
            if (value is string && (string)value != "1") return;

            // The content checks run only for ConfigType at or above
            // v06_Cf_Target_FreqIndependent, and only when every packet's DataSetName matched a
            // data set.
            if (config.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent && !outGoosePacketSettingsListWithEmptyDataSetName.Any())
            {
                // Cleared so that a stop in the first loop does not end this loop early.
                critical = false;
                foreach (var setting in outGooseSettings.PacketSettingsList)
                {
                    var dataSet = config.Iec61850Settings.DataSets.FirstOrDefault(ds => ds.Name == setting.DataSetName);
                    if (dataSet == null)
                    {
                        verificationResult.AddWarningMessage(Resources.Iec61850OutGooseVerificationRule_Verify);
                        critical = true;
                    }
                    else
                    {
                        if (!dataSet.Signals.Any())
                        {
                            verificationResult.AddWarningMessage(Resources.Iec61850OutGooseVerificationRule_OutGooseDataSetIsEmpty);
                            critical = true;
                        }
                    }
                    // A missing data set is skipped here. The size comes from GetDataSetSize, and
                    // values above 1000 are errors.
                    if (dataSet != null && GetDataSetSize(dataSet) > 1000)
                    {
                        verificationResult.AddErrorMessage(string.Format(Resources.Iec61850OutGooseVerificationRule_MaxDataSetSize, dataSet.Name));
                        critical = true;
                    }
                    if (critical) break;
                }
            }
        }

        /// <summary>
        /// Adds a weight for each signal. Chains, and calculated measurings whose unit is not
        /// Logic, count 6 in a Value-structured data set and 15 otherwise; all other signals count
        /// 3 or 12. Example: 50 chains and 40 other signals give 50×15 + 40×12 = 1230 in a
        /// non-Value set, which is over 1000, but 50×6 + 40×3 = 420 in a Value set.
        /// </summary>
        private static int GetDataSetSize(IecDataSet dataSet)
        {
            int maxSize = 0;
            foreach (IecSignal signal in dataSet.Signals)
            {
                // A CalcMeasure whose Signal is not a CalculatedMeasuring, or whose unit is Logic,
                // gets the smaller weight.
                if (signal.SignalType == IecSignalType.Chain || (signal.SignalType == IecSignalType.CalcMeasure && signal.Signal is CalculatedMeasuring && (signal.Signal as CalculatedMeasuring).MeasuringUnit.Unit != Unit.Logic))
                {
                    maxSize += dataSet.DataSetStructureType == (int)IEC61850.CidEnums.DataSetStructType.Value ? 6 : 15;
                }
                else
                {
                    maxSize += dataSet.DataSetStructureType == (int)IEC61850.CidEnums.DataSetStructType.Value ? 3 : 12;
                }
            }
            return maxSize;
        }
    }
}
