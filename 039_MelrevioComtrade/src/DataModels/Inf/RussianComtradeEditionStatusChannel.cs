/*
 * Describes one discrete signal of an equipment as a status channel: its protection or automation
 * group, signal type, name, the equipment's voltage class and its CFG channel number. The
 * equipment section creates one for each non-default signal setting whose signal resolves to a CFG
 * digital channel. ToString writes a header numbered by power object, recording device and digital
 * channel number, then key=value lines.
 */
using Comtrade;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.UUtils;
using System;
using System.Globalization;
using System.Text;

namespace Melrevio.Comtrade.DataModels.Inf
{
    public class RussianComtradeEditionStatusChannel
    {
        private readonly int _powerObjectNumber;
        private readonly int _recordingDeviceNumber;
        private readonly int _digitalChannelNumber;

        /// <summary>
        /// A null equipment, channel or setting throws ArgumentNullException. imos2 may be null,
        /// which leaves both names null, and ToString then writes them as empty.
        /// </summary>
        public RussianComtradeEditionStatusChannel(Equipment equipment, CzgImos2 imos2, DigitalChannel channel, EquipmentImosSetting setting, int powerObjectNumber, int recordingDeviceNumber, int digitalChannelNumber)
        {
            if (equipment == null)
                throw new ArgumentNullException("equipment");
            if (channel == null)
                throw new ArgumentNullException("channel");
            if (setting == null)
                throw new ArgumentNullException("setting");

            _powerObjectNumber = powerObjectNumber;
            _recordingDeviceNumber = recordingDeviceNumber;
            _digitalChannelNumber = digitalChannelNumber;
            // The flags are tested in this fixed order and the first true one wins. A setting
            // marked as both relay protection and network automation is grouped as relay
            // protection. With no flag set, the group stays null and is written as an empty value.
            if (setting.IsRelayProtection)
                ProtectionDeviceGroup = InfConstants.RelayProtectionName;
            else if (setting.IsEmergencyAutomation)
                ProtectionDeviceGroup = InfConstants.EmergencyControlAutomationName;
            else if (setting.IsNetworkAutomation)
                ProtectionDeviceGroup = InfConstants.ControlAutomationName;
            else if (setting.IsTechnicalAutomation)
                ProtectionDeviceGroup = InfConstants.OperationControlAutomationName;
            else if (setting.IsSopt)
                ProtectionDeviceGroup = InfConstants.OperatingCurrentSystemName;
            else if (setting.IsAutoRas)
                ProtectionDeviceGroup = InfConstants.DigitalFaultRecorderName;
            else if (setting.IsOmp)
                ProtectionDeviceGroup = InfConstants.FaultRecorderName;

            // A signal type with no entry in the lookup is written as empty text.
            var isSignalTypeFound = InfConstants.SignalTypeNames.TryGetValue(setting.SignalType, out var signalTypeName);
            SignalType = isSignalTypeFound ? signalTypeName : string.Empty;
            StatusId = imos2?.Name;
            StatusShortName = imos2?.Name;
            VoltageLevelInkV = equipment.VoltageClass;
            // StatusChannelNumber is read from the channel, while the header uses the number
            // passed in; the equipment section passes the same Dn for both.
            StatusChannelNumber = channel.Dn;
        }

        public string ProtectionDeviceGroup { get; private set; }
        public string SignalType { get; private set; }
        public string StatusId { get; private set; }
        public string StatusShortName { get; private set; }
        public double VoltageLevelInkV { get; private set; }
        public int StatusChannelNumber { get; private set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendLine(string.Format(InfConstants.RussianComtradeEditionStatusChannelHeader, _powerObjectNumber, _recordingDeviceNumber, _digitalChannelNumber, CultureInfo.InvariantCulture));
            result.AppendLine(string.Format("{0}={1}", "Protection_Device_Group", ProtectionDeviceGroup));
            result.AppendLine(string.Format("{0}={1}", "Signal_Type", SignalType));
            result.AppendLine(string.Format("{0}={1}", "Status_ID", StatusId ?? string.Empty));
            result.AppendLine(string.Format("{0}={1}", "Status_Short_Name", StatusShortName ?? string.Empty));
            result.AppendLine(string.Format("{0}={1}", "Voltage_Level_In_kV", VoltageLevelInkV.ToString(CultureInfo.InvariantCulture)));
            result.AppendLine(string.Format("{0}={1}", "Status_Channel_Number", StatusChannelNumber));
            return result.ToString();
        }
    }
}
