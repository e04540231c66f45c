/*
 * Checks the incoming GOOSE packet settings of an IEC 61850-enabled configuration and adds errors
 * and warnings to a verification result. Verify returns early unless the config is a CzgConfig2
 * with a block list and IEC 61850 enabled. One pass over the packets fills lists with VLAN
 * mismatches, MAC/application-id collisions and duplicated block inputs; each list then yields at
 * most one message, while same-block entries and oversized packets get a message each. Static
 * helpers find unused GOOSE virtual inputs and switch NLog levels off and back on, sharing one
 * static dictionary of what was switched off.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using NLog;
using NLog.Config;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class Iec61850InGooseVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Used only in the pre-5.0 branch: when true, a config with incoming packets but no GOOSE
        /// virtual input blocks gets a missing-blocks error instead of the empty-packet check.
        /// </summary>
        private readonly bool _isArm;

        /// <summary>
        /// Maps each NLog rule to the levels DisableLogingLevel turned off, so ResumeLogingLevel
        /// re-enables only those; being static, it is shared by every caller in the process.
        /// </summary>
        private static readonly Dictionary<LoggingRule, List<LogLevel>> DisabledRulesLevels =
            new Dictionary<LoggingRule, List<LogLevel>>();

        public Iec61850InGooseVerificationRule(bool isArm = false)
        {
            _isArm = isArm;
        }

        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var cfg = czgConfig as CzgConfig2;
            // cfg is null for any other ICzgConfig; the null-conditional chain then makes
            // enableScripts false, so the code after the return can use cfg without null checks.
            var enableScripts = cfg?.BlockList != null && cfg.EthernetProtocols?.Iec61850?.Enabled == true;
            if (!enableScripts)
                return;

            // Version strings are cast to CZGVersion and compared; these block-presence and
            // empty-packet checks apply only below 5.0.0.0.
            if (czgConfig.CzgVersion < (CZG.Version.CZGVersion) "5.0.0.0")
            {
                var goose = cfg.BlockList.GetBlocksOfType(LzgBlockType2.Module_VInput)
                    .Where(block => block.LzgName.Equals("VInput_GOOSE", StringComparison.OrdinalIgnoreCase))
                    .ToList();
                var goosea = cfg.BlockList.GetBlocksOfType(LzgBlockType2.Module_VAnalogInput)
                    .Where(block => block.LzgName.Equals("VAnalogInput_GOOSE", StringComparison.OrdinalIgnoreCase))
                    .ToList();
                // All four conditions must hold for this error; if any fails, including when
                // _isArm is false, the empty-packet check runs instead.
                if (_isArm && !goose.Any() && !goosea.Any() &&
                    cfg.Iec61850Settings.InGooseSettings.PacketSettings.Any() &&
                    !cfg.SlowLogicSupported())
                {
                    verificationResult.AddErrorMessage(
                        Properties.Resources.Iec61850InGooseVerificationRule_NotAddGOOSEMessages);
                }
                else
                {
                    // True when at least one packet has zero data entries.
                    var invalidPacketSettings = cfg.Iec61850Settings.InGooseSettings.PacketSettings
                        .Any(packetSettings => !packetSettings.DataEntries.Any());
                    if (invalidPacketSettings)
                    {
                        verificationResult.AddErrorMessage(Properties.Resources
                            .Iec61850InGooseVerificationRule_PresentEmptyIncomingGOOSEMessages);
                    }
                }
            }

            // These lists gather findings across all packets so each kind is reported once after
            // the loop.
            var listBlockDuplicatesName = new List<string>();
            var listPackageWhichNotValidDifferentMacAddressOrDifferentAppId = new List<InGoosePacketSettings>();
            var listPackageNotDuplicateOrValidMacAddressAndAppId = new List<InGoosePacketSettings>();
            var listPackageNotValidVLanEnabledAndVLanID = new List<string>();

            var packettSettings = cfg.Iec61850Settings.InGooseSettings.PacketSettings;

            foreach (var packetSettings in packettSettings)
            {
                // The VLAN flag and id must agree: enabled needs a non-zero id, disabled needs
                // zero. For example, enabled with id 0 or disabled with id 100 is flagged; &&
                // binds tighter than ||, so the two cases stay separate.
                if (packetSettings.VLanEnabled && packetSettings.VLanID == 0 ||
                    !packetSettings.VLanEnabled && packetSettings.VLanID != 0)
                    listPackageNotValidVLanEnabledAndVLanID.Add(packetSettings.Title);

                // Selects entries whose two inputs point to the same block and the same bit; a
                // null Block1 is excluded so unassigned entries are not reported here.
                var packageWhichErrorSAmeDatEntriesBlock = packetSettings.DataEntries.Where(dataEntries =>
                    dataEntries.Block1 != null && dataEntries.Block1 == dataEntries.Block2 &&
                    dataEntries.BitIndex1 == dataEntries.BitIndex2);
                foreach (var dataEntries in packageWhichErrorSAmeDatEntriesBlock)
                {
                    // Packet and entry positions are reported 1-based, so the third entry of the
                    // first packet shows as 1 and 3.
                    verificationResult.AddErrorMessage(string.Format(
                        Resources.Iec61850InGooseVerificationRule_incomingGOSSEMessageConfiguredOneInputSameBlock,
                        cfg.Iec61850Settings.InGooseSettings.PacketSettings.IndexOf(packetSettings) + 1,
                        packetSettings.DataEntries.IndexOf(dataEntries) + 1, CultureInfo.CurrentCulture));
                }

                // Counts include the current packet, so a count above 1 means another packet
                // shares the value. A packet is flagged only when both its MAC and its application
                // id are repeated together in one other packet. The MAC is
                // compared ignoring case.
                if (packettSettings.Count(s => s.MulticastMacAddress.Equals(packetSettings.MulticastMacAddress, StringComparison.OrdinalIgnoreCase) &&
                    s.ApplicationId.Equals(packetSettings.ApplicationId)) > 1)
                    listPackageWhichNotValidDifferentMacAddressOrDifferentAppId.Add(packetSettings);
                else
                    listPackageNotDuplicateOrValidMacAddressAndAppId.Add(packetSettings);

                // Duplicate block inputs are collected only for versions below 5.0.0.0.
                if (czgConfig.CzgVersion < (CZG.Version.CZGVersion) "5.0.0.0")
                {
                    // An entry is a duplicate when its block input is referenced more than once
                    // across all packets. Every such entry adds its block name, so a name can
                    // appear several times in the list.
                    var listDublicateId = packetSettings.DataEntries
                        .Where(a => IsDuplicateBlockEntrance(cfg, a) && a.Block1 != null).ToList();
                    if (listDublicateId.Any())
                    {
                        listBlockDuplicatesName.AddRange(listDublicateId.Select(dataEntries => dataEntries.Block1.Name));
                    }
                }
            }

            // Reported only when the config cannot select several GOOSE sources through the
            // matrix, and never for digital interface units or IsUPASK clients.
            if (listBlockDuplicatesName.Any() && !cfg.SupportMultiSelectMatrixInGoose())
            {
                if (!cfg.Client.IsDigitalInterfaceUnit && !cfg.Client.IsUPASK)
                {
                    verificationResult.AddErrorMessage(string.Format(
                        Resources.Iec61850InGooseVerificationRule_EntranceVirtualBlockSetSeveralGOOSEmessages,
                        GetJoinString(listBlockDuplicatesName)));
                }
            }

            // Each packet in a colliding group was added on its own turn, so the message names at
            // least two packets. The text is joined by concatenation, not formatted.
            if (listPackageWhichNotValidDifferentMacAddressOrDifferentAppId.Any())
            {
                verificationResult.AddErrorMessage(
                    Resources.Iec61850InGooseVerificationRule_NotUniqueCombinationParametersMACandAppID +
                    GetJoinString(
                        listPackageWhichNotValidDifferentMacAddressOrDifferentAppId.Select(a => a.Name).ToList()));
            }

            if (listPackageNotValidVLanEnabledAndVLanID.Any())
            {
                verificationResult.AddWarningMessage(
                    string.Format(Resources.Iec61850InGooseVerificationRule_NotValidVLanEnabledAndVLanID,
                        GetJoinString(listPackageNotValidVLanEnabledAndVLanID)), VlanValidProblemsResolver());
            }

            // The list is built unconditionally but reported only when slow logic is not
            // supported.
            var listPackageNotConnectToBlockDataEntrie = CheckExistNotAllowedtoBlockDataEntrie(cfg);
            if (!cfg.SlowLogicSupported() && listPackageNotConnectToBlockDataEntrie.Any())
            {
                var msg = string.Empty;
                // Builds " a, b," from the entries, then drops the final comma; the Any check
                // guarantees msg is non-empty, so Length - 1 is never negative.
                listPackageNotConnectToBlockDataEntrie.ForEach(x => { msg += " " + x + ","; });
                msg = msg.Substring(0, msg.Length - 1);

                verificationResult.AddWarningMessage(string.Format(Resources
                    .Iec61850InGooseVerificationRule_HasGOOSEMessageNotTiesBlock, msg));
            }

            if (CheckExistPacketSettingsFixedEncodingAndSignalNone(cfg))
                verificationResult.AddWarningMessage(Resources
                    .Iec61850InGooseVerificationRule_MessageFixedEncodingTypeNone);

            if (czgConfig.CzgVersion >= (CZG.Version.CZGVersion) "4.5.0.8" && cfg.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection)
            {
                var maxGooseApduSizeOutMsg = cfg.LZGConfig.SizeGooseInOutMsg.MaxGooseApduSizeOutMsg;

                foreach (var packetSettings in cfg.Iec61850Settings.InGooseSettings.PacketSettings.ToList())
                {
                    // One error is added for each packet whose computed size exceeds the maximum
                    // APDU size.
                    var currentSize = packetSettings.GetSizeInGoose(null);
                    if (currentSize > maxGooseApduSizeOutMsg)
                        verificationResult.AddErrorMessage(string.Format(Resources.SizeOfInGooseOutMsgExceedsMaxApdu,
                            packetSettings.Name, currentSize, maxGooseApduSizeOutMsg, CultureInfo.CurrentCulture));
                }
            }

            // Packets whose multicast MAC fails the standard-prefix check are listed by title in a
            // single warning.
            var macAddressListNotValid = cfg.Iec61850Settings.InGooseSettings.PacketSettings
                .Where(x => !x.CheckStartsWithForStandardMacAddress()).ToList();
            if (macAddressListNotValid.Any())
            {
                verificationResult.AddWarningMessage(
                    string.Format(Resources.InGooseVerificationRule_MacAddressStandardValidation,
                        GetJoinString(macAddressListNotValid.Select(p => p.Title).ToList())));
            }
        }

        /// <summary>
        /// Fix offered with the VLAN warning; it edits packets in place, always moving toward "no
        /// VLAN": enabled with id 0 gets disabled, and disabled with id 5 gets its id reset to 0.
        /// </summary>
        private static CzgConfigVerificationErrorResolver VlanValidProblemsResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(czg =>
            {
                foreach (var packetSettings in czg.Iec61850Settings.InGooseSettings.PacketSettings)
                {
                    if (packetSettings.VLanEnabled && packetSettings.VLanID == 0)
                        packetSettings.VLanEnabled = false;
                    else if (!packetSettings.VLanEnabled && packetSettings.VLanID != 0)
                        packetSettings.VLanID = 0;
                }
            }, Resources.Iec61850InGooseVerificationRule_FixNotValidVLanEnabledAndVLanID);
        }

        /// <summary>
        /// Returns virtual input blocks named exactly "VInput_GOOSE" (case-sensitive, unlike the
        /// match in Verify) that appear as neither Block1 nor Block2 in any data entry. usedBlocks
        /// is lazy and is enumerated again for every candidate block.
        /// </summary>
        public static List<CzgBlock2> GetUnusedVBlocks(CzgConfig2 cfg)
        {
            var usedBlocks = cfg.Iec61850Settings.InGooseSettings.PacketSettings
                .SelectMany(ig => ig.DataEntries.Select(de => de.Block1).Concat(ig.DataEntries.Select(de => de.Block2)));
            return cfg.BlockList.VirtualInputsBlockList.Where(vb => vb.LzgBlock.Name == "VInput_GOOSE")
                .Cast<CzgBlock2>().Where(b => !usedBlocks.Contains(b)).ToList();
        }

        /// <summary>
        /// Only rules with the level currently enabled are changed and recorded, so a later resume
        /// cannot turn on a level that was already off. ReconfigExistingLoggers applies the change
        /// to loggers that already exist.
        /// </summary>
        public static void DisableLogingLevel(LogLevel level)
        {
            foreach (LoggingRule rule in LogManager.Configuration.LoggingRules)
            {
                if (rule.IsLoggingEnabledForLevel(level))
                {
                    rule.DisableLoggingForLevel(level);

                    if (!DisabledRulesLevels.ContainsKey(rule))
                        DisabledRulesLevels.Add(rule, new List<LogLevel>() {level});
                    else
                    {
                        if (!DisabledRulesLevels[rule].Contains(level))
                            DisabledRulesLevels[rule].Add(level);
                    }
                }
            }

            LogManager.ReconfigExistingLoggers();
        }

        /// <summary>
        /// Re-enables a level only for rule/level pairs recorded by DisableLogingLevel and removes
        /// the record; without a prior disable it changes nothing, and emptied lists stay in the
        /// dictionary.
        /// </summary>
        public static void ResumeLogingLevel(LogLevel level)
        {
            foreach (LoggingRule rule in LogManager.Configuration.LoggingRules)
            {
                if (DisabledRulesLevels.ContainsKey(rule) && DisabledRulesLevels[rule].Contains(level))
                {
                    if (!rule.IsLoggingEnabledForLevel(level)) rule.EnableLoggingForLevel(level);
                    DisabledRulesLevels[rule].Remove(level);
                }
            }

            LogManager.ReconfigExistingLoggers();
        }

        /// <summary>
        /// Counts entries in all packets that share searchValue's Block1 and input: the bit index,
        /// or the virtual analog input for float entries, chosen by each candidate's type. The
        /// searched entry counts itself, so two packets mapping block X bit 3 give a sum of 2 and
        /// return true.
        /// </summary>
        private static bool IsDuplicateBlockEntrance(CzgConfig2 cfg, InGoosePacketDataEntry searchValue)
        {
            var sum = cfg.Iec61850Settings.InGooseSettings.PacketSettings.Sum(packetSettings =>
                packetSettings.DataEntries.FindAll(x =>
                        x.Block1 == searchValue.Block1 &&
                        (x.DataType != InGoosePacketDataEntryType.@float
                            ? x.BitIndex1 == searchValue.BitIndex1
                            : x.VirtualAnalogInput == searchValue.VirtualAnalogInput))
                    .Count);

            return sum > 1;
        }

        /// <summary>
        /// Returns "Owner PacketName" labels for entries that may link to a block but lack Block1
        /// or their input (bit index below 1, or no analog input for float), and for bitstring2
        /// entries lacking a second block or bit. There is one label per offending entry, so labels
        /// can repeat.
        /// </summary>
        private static List<string> CheckExistNotAllowedtoBlockDataEntrie(CzgConfig2 cfg)
        {
            return cfg.Iec61850Settings.InGooseSettings.PacketSettings
                .SelectMany(packetSettings => packetSettings.DataEntries)
                .Where(dataEntries =>
                    dataEntries.AllowedLinkToBlock && (dataEntries.Block1 == null ||
                                                       (dataEntries.DataType != InGoosePacketDataEntryType.@float
                                                            ? dataEntries.BitIndex1 < 1
                                                            : dataEntries.VirtualAnalogInput == null)) ||
                    dataEntries.DataType == InGoosePacketDataEntryType.bitstring2 && (dataEntries.Block2 == null ||
                                                                                      dataEntries.BitIndex2 < 1))
                .Select(x => $"{x.Owner.Name} {x.PacketName}").ToList();
        }

        /// <summary>
        /// True when any packet with fixed encoding has at least one data entry whose type is none.
        /// </summary>
        private static bool CheckExistPacketSettingsFixedEncodingAndSignalNone(CzgConfig2 cfg)
        {
            return cfg.Iec61850Settings.InGooseSettings.PacketSettings.Where(p => p.FixedEncoding).Any(packetSettings =>
                packetSettings.DataEntries.Any(d =>
                    d.DataType == InGoosePacketDataEntryType.none));
        }
    }
}
