/*
 * Builds the Inf description section for one piece of equipment. It copies names and voltage class
 * from the equipment configuration, then finds which COMTRADE channel numbers carry its voltages,
 * currents, frequencies, DC supplies and discrete signals. Each number is found by rebuilding a
 * channel identifier from a configuration chain or signal and searching the parsed CFG layout for
 * an exact match. A source that is absent or unmatched leaves 0, or is dropped from the list. The
 * constructor does all the work, and ToString then writes the numbered header and key=value lines.
 */
using Comtrade;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.UUtils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Melrevio.Comtrade.DataModels.Inf
{
    public class RussianComtradeEditionAnalogChannelEquipment
    {
        /// <summary>
        /// These three numbers are used only to fill the section header in ToString; the equipment
        /// number is whatever the caller passes.
        /// </summary>
        private readonly int _powerObjectNumber;
        private readonly int _recordingDeviceNumber;
        private readonly int _equipmentNumber;

        /// <summary>
        /// Throws ArgumentNullException for a null equipment, config2 or cfgLayout; the three
        /// numbers are stored as given and not checked.
        /// </summary>
        public RussianComtradeEditionAnalogChannelEquipment(
            CZGLib.CZG2.Comtrade.Equipment equipment,
            CzgConfig2 config2,
            CfgLayout cfgLayout,
            int powerObjectNumber,
            int recordingDeviceNumber,
            int equipmentNumber)
        {
            if (equipment == null)
                throw new ArgumentNullException("equipment");
            if (config2 == null)
                throw new ArgumentNullException("config2");
            if (cfgLayout == null)
                throw new ArgumentNullException("cfgLayout");

            _powerObjectNumber = powerObjectNumber;
            _recordingDeviceNumber = recordingDeviceNumber;
            _equipmentNumber = equipmentNumber;
            // An equipment type with no entry in the name lookup gives an empty string instead of
            // an exception.
            EquipmentTypeName = InfConstants.EquipmentTypeNames.TryGetValue(equipment.EquipmentType, out var equipmentTypeName) ? equipmentTypeName : string.Empty;
            EquipmentId = equipment.DispatchName;
            EquipmentShortName = equipment.ShortName;
            VoltageLevelInkV = equipment.VoltageClass;
            VoltageTransformerId = equipment.ThreePhaseVoltageDispatchName;
            VtChannelNumbers = new int[4]; // 0,1,2 - фазные; 3 - нулевые
            var chainList = config2.ChainList;

            // The matching chain is a group, and its first three member chains fill slots 0 to 2
            // in the order the group lists them. The group must hold at least three chains, or the
            // indexing below throws.
            var voltageTrChain = chainList.FirstOrDefault(i => i.Index == equipment.ThreePhaseVoltageChain);
            if (voltageTrChain != null)
            {
                var chains = voltageTrChain.ChainGroup.Chains.ToArray();
                for (int phaseIndex = 0; phaseIndex < 3; phaseIndex++)
                {
                    // A phase whose identifier has no CFG match keeps 0. For example, if only the
                    // first and third phases resolve, to analog channels 5 and 7, the array
                    // becomes {5,0,7,0}.
                    var channel = GetAnalogChannel(config2, chains[phaseIndex], cfgLayout);
                    if (channel != null)
                        VtChannelNumbers[phaseIndex] = channel.An;
                }
            }

            // The zero source is a single chain, not a group, so it is resolved directly into slot
            // 3.
            var voltageTrChainZero = chainList.FirstOrDefault(i => i.Index == equipment.ZeroVoltageChain);
            if (voltageTrChainZero != null)
            {
                var channel = GetAnalogChannel(config2, voltageTrChainZero, cfgLayout);
                if (channel != null)
                    VtChannelNumbers[3] = channel.An;
            }

            // Current numbers use the same layout as voltage: slots 0 to 2 come from the group,
            // and slot 3 comes from the zero chain.
            CurrentTransformerId = equipment.ThreePhaseCurrentDispatchName;
            CtChannelNumbers = new int[4];
            var currentTrChain = chainList.FirstOrDefault(i => i.Index == equipment.ThreePhaseCurrentChain);
            if (currentTrChain != null)
            {
                var chains = currentTrChain.ChainGroup.Chains.ToArray();
                for (int phaseIndex = 0; phaseIndex < 3; phaseIndex++)
                {
                    var channel = GetAnalogChannel(config2, chains[phaseIndex], cfgLayout);
                    if (channel != null)
                        CtChannelNumbers[phaseIndex] = channel.An;
                }
            }

            var currentTrChainZero = chainList.FirstOrDefault(i => i.Index == equipment.ZeroCurrentChain);
            if (currentTrChainZero != null)
            {
                var channel = GetAnalogChannel(config2, currentTrChainZero, cfgLayout);
                if (channel != null)
                    CtChannelNumbers[3] = channel.An;
            }

            // Settings count equipment from 1 while Index counts from 0, so the equipment with
            // Index 0 matches EquipmentNumber 1. Default settings are excluded. The result feeds
            // both RpChannelNumbers and StatusChannels.
            var equipmentImosSettings = config2.InfEquipmentImosSettingList.Where(
                setting => setting.EquipmentNumber == equipment.Index + 1
                           && setting.IsSettingsDefault == false).ToArray();
            var imosNumbers = equipmentImosSettings.Select(es => es.ImosNumber).ToArray();
            // Signals are picked from the matrix by Index, so the result follows matrix order and
            // lists a signal once even if several settings name the same ImosNumber. Signals
            // without a CFG match are dropped rather than written as 0.
            var imosList = config2.Matrix.ImosList.Where(imos => imosNumbers.Contains(imos.Index)).ToArray();
            var digitalChannels = imosList.Select(imos => GetDigitalChannel(config2, imos, cfgLayout)).Where(d => d != null).ToArray();
            RpChannelNumbers = digitalChannels.Select(d => d.Dn).ToArray();

            FChannelNumbers = new int[3];
            var frequencyChain = chainList.FirstOrDefault(i => i.Index == equipment.ThreePhaseFrequency);
            if (frequencyChain != null)
            {
                var chains = frequencyChain.ChainGroup.Chains.ToArray();
                for (int phaseIndex = 0; phaseIndex < 3; phaseIndex++)
                {
                    var channel = GetAnalogChannel(config2, chains[phaseIndex], cfgLayout);
                    if (channel != null)
                        FChannelNumbers[phaseIndex] = channel.An;
                }
            }

            // Writes the analog channel number resolved from the CFG layout; 0 when no chain has
            // that index or its channel is not found.
            var esChain = chainList.FirstOrDefault(i => i.Index == equipment.DirectVoltageStart);
            EsChannelNumber = esChain != null ? GetAnalogChannel(config2, esChain, cfgLayout)?.An ?? 0 : 0;
            var ocsChain = chainList.FirstOrDefault(i => i.Index == equipment.DirectVoltageOperational);
            OcsChannelNumber = ocsChain != null ? GetAnalogChannel(config2, ocsChain, cfgLayout)?.An ?? 0 : 0;

            // Unlike RpChannelNumbers, this loop walks the settings and uses each setting's own
            // Imos. Order therefore follows the settings list, and a signal named by two settings
            // yields two status channels.
            StatusChannels = new List<RussianComtradeEditionStatusChannel>();
            foreach (var setting in equipmentImosSettings)
            {
                var digitalChannel = GetDigitalChannel(config2, setting.Imos, cfgLayout);
                if (digitalChannel != null)
                {
                    StatusChannels.Add(new RussianComtradeEditionStatusChannel(equipment,
                        setting.Imos, digitalChannel, setting, _powerObjectNumber, recordingDeviceNumber, digitalChannel.Dn));
                }
            }
        }

        public string EquipmentTypeName { get; private set; }
        public string EquipmentId { get; private set; }
        public string EquipmentShortName { get; private set; }
        public double VoltageLevelInkV { get; private set; }
        public string VoltageTransformerId { get; private set; }
        public int[] VtChannelNumbers { get; private set; }
        public string CurrentTransformerId { get; private set; }
        public int[] CtChannelNumbers { get; private set; }
        public ICollection<int> RpChannelNumbers { get; private set; }
        public int[] FChannelNumbers { get; private set; }
        public int EsChannelNumber { get; private set; }
        public int OcsChannelNumber { get; private set; }

        public List<RussianComtradeEditionStatusChannel> StatusChannels { get; private set; }

        /// <summary>
        /// Создать уникальное имя аналогового канала как def.те - uniq.id в comtrade файле
        /// </summary>
        private string GenerateChId(CzgConfig2 config2, CzgChain2 chain)
        {
            if (config2 == null)
                throw new ArgumentNullException("config2");
            if (chain == null)
                throw new ArgumentNullException("chain");

            // Uses ControlSignalName unless it is null or empty, otherwise FullName, and converts
            // it from the configuration's encoding. Commas then become spaces, since CFG fields
            // are comma-separated. Lookups compare with ==, so any change to this rule makes every
            // analog lookup miss and leaves the numbers at 0.
            return EncodingHelper.ConvertTerminalEncodingToUnicode(string.IsNullOrEmpty(chain.ControlSignalName) ? chain.FullName : chain.ControlSignalName, config2.Versions.CzgEncoding).Replace(',', ' ');
        }

        /// <summary>
        /// Returns the first CFG analog channel whose ChId equals the rebuilt identifier, or null;
        /// callers turn null into channel number 0.
        /// </summary>
        private AnalogChannel GetAnalogChannel(CzgConfig2 config2, CzgChain2 chain, CfgLayout cfgLayout)
        {
            var chId = GenerateChId(config2, chain);
            return cfgLayout.AnalogChannels.FirstOrDefault(analog => analog.ChId == chId);
        }

        /// <summary>
        /// Создать уникальное имя дискретного канала, как def.te - uniq.id в comtrade файле
        /// </summary>
        private string GenerateChId(CzgConfig2 config2, CZGLib.CZG2.Matrix.CzgImos2 imos2)
        {
            if (config2 == null)
                throw new ArgumentNullException("config2");
            if (imos2 == null)
                throw new ArgumentNullException("imos2");

            // A whitespace-only OscillographyControlSignalName falls back to Name. A leading space
            // is added, and commas and dots become spaces before conversion, so a Name of "Q1.On"
            // becomes " Q1 On".
            var channelName = " " + (imos2.OscillographyControlSignalName.Trim() != string.Empty ? imos2.OscillographyControlSignalName : imos2.Name);
            channelName = channelName.Replace(',', ' ').Replace('.', ' ');
            // After conversion, any remaining comma becomes an underscore, unlike the analog rule,
            // which uses a space.
            return EncodingHelper.ConvertTerminalEncodingToUnicode(channelName, config2.Versions.CzgEncoding).Replace(',', '_');
        }

        /// <summary>
        /// Returns null when no CFG digital channel has this identifier; the constructor then skips
        /// that signal.
        /// </summary>
        private DigitalChannel GetDigitalChannel(CzgConfig2 config2, CZGLib.CZG2.Matrix.CzgImos2 imos, CfgLayout cfgLayout)
        {
            var chId = GenerateChId(config2, imos);
            return cfgLayout.DigitalChannels.FirstOrDefault(digital => digital.ChId == chId);
        }

        public override string ToString()
        {
            // Arrays are joined with commas, so VT slots {1,2,3,0} print as 1,2,3,0, and an empty
            // RP list prints as an empty value.
            var vtChannelNumbers = string.Join(",", VtChannelNumbers);
            var ctChannelNumbers = string.Join(",", CtChannelNumbers);
            var rpChannelNumbers = string.Join(",", RpChannelNumbers);
            var fChannelNumbers = string.Join(",", FChannelNumbers);

            var result = new StringBuilder();
            result.AppendLine(string.Format(InfConstants.RussianComtradeEditionAnalogChannelEquipmentHeader, _powerObjectNumber, _recordingDeviceNumber, _equipmentNumber, CultureInfo.InvariantCulture));
            result.AppendLine(string.Format("{0}={1}", "Equipment_Type", EquipmentTypeName));
            result.AppendLine(string.Format("{0}={1}", "Equipment_ID", EquipmentId));
            result.AppendLine(string.Format("{0}={1}", "Equipment_Short_Name", EquipmentShortName));
            // Invariant culture keeps a dot as the decimal separator, so a voltage class of 110.5
            // is written as 110.5 on any locale.
            result.AppendLine(string.Format("{0}={1}", "Voltage_Level_In_kV", VoltageLevelInkV.ToString(CultureInfo.InvariantCulture)));
            result.AppendLine(string.Format("{0}={1}", "VТ_ID", VoltageTransformerId));
            result.AppendLine(string.Format("{0}={1}", "VТ_Channel_Number", vtChannelNumbers));
            result.AppendLine(string.Format("{0}={1}", "СТ_ID", CurrentTransformerId));
            result.AppendLine(string.Format("{0}={1}", "СТ_Channel_Number", ctChannelNumbers));
            result.AppendLine(string.Format("{0}={1}", "RP_Channel_Number", rpChannelNumbers));
            result.AppendLine(string.Format("{0}={1}", "F_Channel_Number", fChannelNumbers));
            result.AppendLine(string.Format("{0}={1}", "ES_Channel_Number", EsChannelNumber));
            result.AppendLine(string.Format("{0}={1}", "OCS_Channel_Number", OcsChannelNumber));
            return result.ToString();
        }
    }
}
